/*
 * Exposes an OData query over UserData, plus async reads and saves of string configuration values
 * by key, either system-wide or for a named user, and deletes by numeric id or by key.
 */
using ErrorOr;
using Microsoft.AspNetCore.OData.Query;
using LanriNor.Mobile.Service.Application.Dtos.OData;
using LanriNor.Mobile.Shared.Domain.Entities.Web;

namespace LanriNor.Mobile.Service.Application.Repositories
{
    public interface IConfigRepository
    {
        ODataResult Get(ODataQueryOptions<UserData> options);

        Task<ErrorOr<string>> GetSystemConfigAsync(string key, CancellationToken cancellationToken = default);

        Task<ErrorOr<string>> GetUserConfigAsync(string user, string key, CancellationToken cancellationToken = default);

        /// <summary>
        /// The system-wide save still takes a user name, unlike the system-wide read.
        /// </summary>
        Task<ErrorOr<Created>> SaveSystemConfigAsync(string user, string key, string data, CancellationToken cancellationToken = default);

        Task<ErrorOr<Created>> SaveUserConfigAsync(string user, string key, string data, CancellationToken cancellationToken = default);

        Task<ErrorOr<Deleted>> DeleteConfigAsync(int id, CancellationToken cancellationToken = default);

        Task<ErrorOr<Deleted>> DeleteConfigAsync(string key, CancellationToken cancellationToken = default);
    }
}
