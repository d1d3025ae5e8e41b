/*
 * Declares the client contract for account administration: reading the current account, and
 * listing, fetching, creating, updating and deleting users and roles, linking users to roles and
 * changing role rights. Every call returns an ErrorOr value, so a failure arrives as a list of
 * errors instead of a value. Writes that carry no data use the library's Created, Updated, Deleted
 * or Success markers.
 */
using ErrorOr;
using LanriNor.Mobile.Client.Application.Dtos.Account;
using LanriNor.Mobile.Client.Application.Http.OData;
using LanriNor.Mobile.Shared.Domain.Dtos.Users;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Client.Application.Features.RemoteApis;

public interface IAccountApi
{
    Task<ErrorOr<AccountDto>> GetAccountAsync(CancellationToken cancellationToken = default);

    /// <summary>
    /// List calls take an optional OData request and return an OData response, while single fetches
    /// take an id plus an optional query request.
    /// </summary>
    Task<ErrorOr<ODataResponse<AppUserRole>>> GetRolesAsync(ODataRequest? request = null, CancellationToken cancellationToken = default);

    Task<ErrorOr<AppUserRole>> GetRoleAsync(int id, ODataQueryRequest? request = null, CancellationToken cancellationToken = default);

    Task<ErrorOr<ODataResponse<AppUser>>> GetUsersAsync(ODataRequest? request = null, CancellationToken cancellationToken = default);

    Task<ErrorOr<Created>> CreateUserAsync(UserDto userData, CancellationToken cancellationToken = default);

    Task<ErrorOr<Updated>> UpdateUserAsync(UserDto userData, CancellationToken cancellationToken = default);

    Task<ErrorOr<Deleted>> DeleteUserAsync(int id, CancellationToken cancellationToken = default);

    Task<ErrorOr<Created>> CreateRoleAsync(AppUserRole roleData, CancellationToken cancellationToken = default);

    Task<ErrorOr<Updated>> UpdateRoleAsync(AppUserRole roleData, CancellationToken cancellationToken = default);

    Task<ErrorOr<Deleted>> DeleteRoleAsync(int id, CancellationToken cancellationToken = default);

    /// <summary>
    /// A link is addressed by the role id and user id pair, so creating and deleting it use the
    /// same two keys.
    /// </summary>
    Task<ErrorOr<Created>> CreateUserRoleLinkAsync(int roleId, int userId, CancellationToken cancellationToken = default);

    Task<ErrorOr<Deleted>> DeleteUserRoleLinkAsync(int roleId, int userId, CancellationToken cancellationToken = default);

    /// <summary>
    /// Rights change for one role at a time, as a single payload, and not right by right.
    /// </summary>
    Task<ErrorOr<Success>> UpdateRoleRightsAsync(int roleId, RoleRightsChangePayloadDto payload, CancellationToken cancellationToken = default);

    Task<ErrorOr<ODataResponse<AppUserRight>>> GetRightsAsync(ODataRequest? request = null, CancellationToken cancellationToken = default);
}
