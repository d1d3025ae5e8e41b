/*
 * Manages accounts, users, roles and rights. It returns the account for a user name, and lists
 * roles, users and rights through OData. Single roles come back as a deferred query, while single
 * users are loaded asynchronously. Users and roles can be created, updated and deleted, users can
 * be linked to and unlinked from roles, and a role's rights can be changed through a payload.
 */
using ErrorOr;
using Microsoft.AspNetCore.OData.Query;
using LanriNor.Mobile.Service.Application.Dtos.OData;
using LanriNor.Mobile.Service.Application.Http.Account;
using LanriNor.Mobile.Shared.Domain.Dtos.Users;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Application.Services;

public interface IAccountService
{
    Task<ErrorOr<AccountResponse>> GetAccountAsync(string userName, CancellationToken cancellationToken = default);

    ODataResult GetRoles(ODataQueryOptions<AppUserRole> options);

    IQueryable<AppUserRole> GetRole(int id);

    ODataResult GetUsers(ODataQueryOptions<AppUser> options);

    Task<ErrorOr<AppUser>> GetUserAsync(int id, CancellationToken cancellationToken = default);

    Task<ErrorOr<Created>> CreateUserAsync(UserDto userData, CancellationToken cancellationToken = default);

    /// <summary>
    /// The byAdmin flag lets the implementation handle an admin's edit differently from a user
    /// editing their own data.
    /// </summary>
    Task<ErrorOr<Updated>> UpdateUserAsync(UserDto userData, bool byAdmin, CancellationToken cancellationToken = default);

    Task<ErrorOr<Deleted>> DeleteUserAsync(int id, CancellationToken cancellationToken = default);

    Task<ErrorOr<Created>> CreateRoleAsync(AppUserRole roleData, CancellationToken cancellationToken = default);

    Task<ErrorOr<Updated>> UpdateRoleAsync(AppUserRole roleData, CancellationToken cancellationToken = default);

    Task<ErrorOr<Deleted>> DeleteRoleAsync(int id, CancellationToken cancellationToken = default);

    /// <summary>
    /// The first id is the role and the second the user; delete takes them in the same order.
    /// </summary>
    Task<ErrorOr<Created>> CreateUserRoleLinkAsync(int id, int userId, CancellationToken cancellationToken = default);

    Task<ErrorOr<Deleted>> DeleteUserRoleLinkAsync(int id, int userId, CancellationToken cancellationToken = default);

    /// <summary>
    /// Rights change through a payload for the role id, not by replacing a role entity as
    /// UpdateRoleAsync does.
    /// </summary>
    Task<ErrorOr<Success>> UpdateRoleRightsAsync(int id, RoleRightsChangePayload payload, CancellationToken cancellationToken = default);

    ODataResult GetRights(ODataQueryOptions<AppUserRight> options);
}
