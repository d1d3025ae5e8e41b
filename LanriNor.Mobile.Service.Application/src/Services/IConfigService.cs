/*
 * Stores configuration entries under string keys, either system-wide or per user. Entries can be
 * listed through OData over UserData, read as a string by key, saved with the acting user, and
 * deleted by id or by key. All calls return ErrorOr.
 */
using ErrorOr;
using Microsoft.AspNetCore.OData.Query;
using LanriNor.Mobile.Service.Application.Dtos.OData;
using LanriNor.Mobile.Shared.Domain.Entities.Web;

namespace LanriNor.Mobile.Service.Application.Services;

public interface IConfigService
{
    Task<ErrorOr<ODataResult>> GetAsync(
        ODataQueryOptions<UserData> options,
        CancellationToken cancellationToken = default);

    Task<ErrorOr<string>> GetSystemConfigAsync(string key, CancellationToken cancellationToken = default);

    Task<ErrorOr<string>> GetUserConfigAsync(string user, string key, CancellationToken cancellationToken = default);

    /// <summary>
    /// Takes the user name even for system-wide entries, while the user overload keys the entry by
    /// that user.
    /// </summary>
    Task<ErrorOr<Created>> SaveSystemConfigAsync(string user, string key, string data, CancellationToken cancellationToken = default);

    Task<ErrorOr<Created>> SaveUserConfigAsync(string user, string key, string data, CancellationToken cancellationToken = default);

    Task<ErrorOr<Deleted>> DeleteConfigAsync(int id, CancellationToken cancellationToken = default);

    /// <summary>
    /// The overload by key deletes by name rather than by numeric id; which entries match depends
    /// on the implementation.
    /// </summary>
    Task<ErrorOr<Deleted>> DeleteConfigAsync(string key, CancellationToken cancellationToken = default);
}
