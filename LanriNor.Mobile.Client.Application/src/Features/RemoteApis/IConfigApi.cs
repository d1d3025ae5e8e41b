/*
 * Declares access to remotely stored configuration: an OData listing of user data, typed reads of
 * system and per-user values by key, saves by key, and deletes by id or by key. Each result is an
 * ErrorOr value.
 */
using ErrorOr;
using LanriNor.Mobile.Client.Application.Http.Config;
using LanriNor.Mobile.Client.Application.Http.OData;
using LanriNor.Mobile.Shared.Domain.Entities.Web;

namespace LanriNor.Mobile.Client.Application.Features.RemoteApis;

public interface IConfigApi
{
    Task<ErrorOr<ODataResponse<UserData>>> GetAsync(ODataRequest? request = null, CancellationToken cancellationToken = default);

    /// <summary>
    /// The caller chooses TResult for each read; system and user values are read through separate
    /// methods with the same key shape.
    /// </summary>
    Task<ErrorOr<TResult>> GetSystemConfigAsync<TResult>(string key, CancellationToken cancellationToken = default);

    Task<ErrorOr<TResult>> GetUserConfigAsync<TResult>(string key, CancellationToken cancellationToken = default);

    Task<ErrorOr<Success>> SaveSystemConfigAsync(string key, CreateUpdateConfigRequest request, CancellationToken cancellationToken = default);

    Task<ErrorOr<Success>> SaveUserConfigAsync(string key, CreateUpdateConfigRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// Deletion is overloaded: by numeric id or by string key.
    /// </summary>
    Task<ErrorOr<Success>> DeleteConfigAsync(int id, CancellationToken cancellationToken = default);
    Task<ErrorOr<Success>> DeleteConfigAsync(string key, CancellationToken cancellationToken = default);
}
