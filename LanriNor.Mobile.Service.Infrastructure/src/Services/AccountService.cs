/*
 * Reads and changes application user accounts, roles, user–role links and role rights through one
 * WTDataDbContext, returning ErrorOr results instead of throwing for missing or conflicting
 * records. Read paths use untracked queries, some exposed to OData so callers can filter and page.
 * Writes that touch several tables (creating or deleting a user, deleting a role, changing role
 * rights) run their steps inside the base class's TransactionContextAsync with the same context.
 * Deletes remove dependent link and per-user rows before the parent row, and existence and
 * duplicate checks run before any change is saved.
 */
using ErrorOr;

using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.OData.Query;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;


using LanriNor.Mobile.Service.Application.Http.Account;
using LanriNor.Mobile.Service.Application.Services;
using LanriNor.Mobile.Service.Application.Dtos.OData;
using LanriNor.Mobile.Service.Application.Http;
using LanriNor.Mobile.Service.Infrastructure.Persistence;
using LanriNor.Mobile.Service.Infrastructure.Persistence.Repositories;
using LanriNor.Mobile.Shared;
using LanriNor.Mobile.Shared.Domain.Entities.Data;
using LanriNor.Mobile.Shared.Domain.Dtos.Users;

namespace LanriNor.Mobile.Service.Infrastructure.Services;

internal class AccountService : InfrastructureBase, IAccountService
{
    /// <summary>
    /// Single context shared by every method, so entities loaded in one call stay tracked in it
    /// until it is disposed.
    /// </summary>
    private readonly WTDataDbContext _wtDataContext;

    public AccountService(ILogger<AccountService> logger, WTDataDbContext wtDataContext) : base(logger)
    {
        _wtDataContext = wtDataContext;
    }

    public async Task<ErrorOr<AccountResponse>> GetAccountAsync(string userName, CancellationToken cancellationToken = default)
    {
        AccountResponse? response = null;
        // Role links and their role rows are loaded eagerly so the response can be built without
        // further queries; the name match is exact, so a user name that matches no row yields
        // NotFound with the name as the description.
        var user = await _wtDataContext.AppUsers.AsNoTracking()
            .Include(u => u.AppUserRoleLinks)
                .ThenInclude(ur => ur.UserRole)
            .FirstOrDefaultAsync(u => u.Name == userName, cancellationToken);
        // An unknown user name leaves response null, and is returned as a NotFound error.
        if (user is not null)
        {
            response = new AccountResponse();
            response.Id = user.AppUserId;
            response.Name = user.Name;
            // Each link becomes one Role built from the link's role id and the role's name, so a
            // user with no links gets an empty role list.
            response.Roles.AddRange(user.AppUserRoleLinks.Select(ur => new Role(ur.UserRoleId, ur.UserRole.UserRole)));
        }
        if (response is null)
        {
            return Error.NotFound("General.NotFound", userName);
        }
        return response;
    }

    public ODataResult GetRoles(ODataQueryOptions<AppUserRole> options)
    {
        // The client's OData query options are applied to an untracked role set, so filtering and
        // paging happen on the query rather than in memory.
        return options.Query(_wtDataContext.AppUserRoles.AsNoTracking());
    }

    public IQueryable<AppUserRole> GetRole(int id)
    {
        // Returns a deferred query rather than a role, so an unknown id gives an empty sequence
        // and the caller decides how to treat that.
        return _wtDataContext.AppUserRoles.AsNoTracking().Where(x => x.UserRoleId == id);
    }

    public ODataResult GetUsers(ODataQueryOptions<AppUser> options)
    {
        return options.Query(_wtDataContext.AppUsers.AsNoTracking());
    }

    public async Task<ErrorOr<AppUser>> GetUserAsync(int id, CancellationToken cancellationToken = default)
    {
        // Untracked lookup by key; the returned user is not attached to the context.
        var user = await _wtDataContext.AppUsers.AsNoTracking().FirstOrDefaultAsync(x => x.AppUserId == id, cancellationToken);
        if (user == null)
        {
            return Error.NotFound("General.NotFound", id.ToString());
        }
        return user;
    }

    public async Task<ErrorOr<Created>> CreateUserAsync(UserDto userData, CancellationToken cancellationToken = default)
    {
        return await TransactionContextAsync<Created>(_wtDataContext, async () =>
        {
            // Duplicate names are reported as an Unexpected error here, while UpdateUserAsync
            // reports the same case as a Validation error.
            if (await _wtDataContext.AppUsers.AnyAsync(x => x.Name == userData.Name, cancellationToken))
            {
                return Error.Unexpected("General.Unexpected", "User name already exists.");
            }
            AppUser user = new() { Name = userData.Name };
            await _wtDataContext.AppUsers.AddAsync(user, cancellationToken);
            // The user row is saved before the hash is computed, so database-generated values such
            // as the key are already on the entity when CreatePasswordHash runs; the second save
            // then stores the hash.
            await _wtDataContext.SaveChangesAsync(cancellationToken);

            // A null password is hashed as an empty string rather than rejected.
            user.Phash = user.CreatePasswordHash(userData.Password ?? string.Empty);
            await _wtDataContext.SaveChangesAsync(cancellationToken);
            return Result.Created;
        }, cancellationToken);
    }

    public async Task<ErrorOr<Updated>> UpdateUserAsync(UserDto userData, bool byAdmin, CancellationToken cancellationToken = default)
    {
        // Checks run in order: unknown id gives NotFound, then a name used by another user gives a
        // Validation error, before anything is loaded for change.
        if (!await _wtDataContext.AppUsers.AnyAsync(x => x.AppUserId == userData.AppUserId, cancellationToken))
        {
            return Error.NotFound("General.NotFound", userData.AppUserId.ToString());
        }

        if (await _wtDataContext.AppUsers.AnyAsync(x => x.Name == userData.Name && x.AppUserId != userData.AppUserId, cancellationToken))
        {
            return Error.Validation("General.Validation", "User name cannot be duplicated.");
        }

        // Loaded with tracking so the changes below are picked up by SaveChangesAsync.
        var user = await _wtDataContext.AppUsers.FirstOrDefaultAsync(x => x.AppUserId == userData.AppUserId, cancellationToken);
        if (user == null)
        {
            return Error.NotFound("General.NotFound", userData.AppUserId.ToString());
        }

        // Only an admin can rename; a non-admin call leaves the name as stored and must present a
        // password that matches the current hash, otherwise Invalid credentials is returned.
        if (byAdmin)
        {
            user.Name = userData.Name;
        }
        else if (!user.IsPasswordValid(userData.Password ?? string.Empty))
        {
            return Error.Unexpected("General.Unexpected", "Invalid credentials.");
        }

        // The stored hash is replaced unless an admin supplies no password, so an admin rename
        // alone keeps the existing hash.
        if (!byAdmin || userData.Password is not null)
        {
            // On the non-admin path this re-hashes the same password that was just validated.
            user.Phash = user.CreatePasswordHash(userData.Password ?? string.Empty);
        }
        await _wtDataContext.SaveChangesAsync(cancellationToken);
        return Result.Updated;
    }

    public async Task<ErrorOr<Deleted>> DeleteUserAsync(int id, CancellationToken cancellationToken = default)
    {
        return await TransactionContextAsync<Deleted>(_wtDataContext, async () =>
        {
            var user = await _wtDataContext.AppUsers.FirstOrDefaultAsync(x => x.AppUserId == id, cancellationToken);
            if (user == null)
            {
                return Error.NotFound("General.NotFound", id.ToString());
            }
            _wtDataContext.AppUserRoleLinks.RemoveRange(_wtDataContext.AppUserRoleLinks.Where(x => x.AppUserId == id));
            // Dependent rows (role links, selections, settings and the id lists) are bulk-deleted
            // before the user row so no child row is left pointing at a missing user.
            await _wtDataContext.AppUserRoleLinks.Where(x => x.AppUserId == id).ExecuteDeleteAsync(cancellationToken);
            await _wtDataContext.AppUserSelections.Where(x => x.AppUserId == id).ExecuteDeleteAsync(cancellationToken);
            await _wtDataContext.AppUserSettings.Where(x => x.AppUserId == id).ExecuteDeleteAsync(cancellationToken);
            await _wtDataContext.Wtdidlists.Where(x => x.AppUserId == id).ExecuteDeleteAsync(cancellationToken);
            await _wtDataContext.AppUsers.Where(x => x.AppUserId == id).ExecuteDeleteAsync(cancellationToken);
            return Result.Deleted;
        }, cancellationToken);
    }

    public async Task<ErrorOr<Created>> CreateRoleAsync(AppUserRole roleData, CancellationToken cancellationToken = default)
    {
        // A null, empty or whitespace role name is rejected as a Conflict before any query runs.
        if (string.IsNullOrWhiteSpace(roleData.UserRole))
        {
            return Error.Conflict("General.Conflict", "Role name is required.");
        }

        // The name check uses the database LIKE operator, so the match follows its collation and
        // any % or _ in the name act as wildcards.
        var roleExists = await _wtDataContext.AppUserRoles
            .Where(x => EF.Functions.Like(x.UserRole, roleData.UserRole))
            .FirstOrDefaultAsync(cancellationToken) != null;
        if (roleExists)
        {
            return Error.Conflict("General.Conflict", "Role name already exists.");
        }

        // The role id is taken from the input as supplied rather than left for the database to
        // choose.
        await _wtDataContext.AppUserRoles.AddAsync(new AppUserRole
        {
            UserRoleId = roleData.UserRoleId,
            UserRole = roleData.UserRole
        }, cancellationToken);
        await _wtDataContext.SaveChangesAsync(cancellationToken);
        return Result.Created;
    }

    public async Task<ErrorOr<Updated>> UpdateRoleAsync(AppUserRole roleData, CancellationToken cancellationToken = default)
    {
        if (string.IsNullOrWhiteSpace(roleData.UserRole))
        {
            return Error.Conflict("General.Conflict", "Role name is required.");
        }

        // Renames in place; the new name is not checked against other roles, unlike in
        // CreateRoleAsync.
        var role = await _wtDataContext.AppUserRoles.FirstOrDefaultAsync(x => x.UserRoleId == roleData.UserRoleId, cancellationToken);
        if (role == null)
        {
            return Error.NotFound("General.NotFound", roleData.UserRoleId.ToString());
        }

        role.UserRole = roleData.UserRole;
        await _wtDataContext.SaveChangesAsync(cancellationToken);
        return Result.Updated;
    }

    public async Task<ErrorOr<Deleted>> DeleteRoleAsync(int id, CancellationToken cancellationToken = default)
    {
        return await TransactionContextAsync<Deleted>(_wtDataContext, async () =>
        {
            var role = await _wtDataContext.AppUserRoles.FirstOrDefaultAsync(x => x.UserRoleId == id, cancellationToken);
            if (role == null)
            {
                return Error.NotFound("General.NotFound", id.ToString());
            }

            // User links, right links and site links for the role are bulk-deleted first, then the
            // role row itself.
            await _wtDataContext.AppUserRoleLinks.Where(x => x.UserRoleId == id).ExecuteDeleteAsync(cancellationToken);
            await _wtDataContext.AppRoleRightLinks.Where(x => x.UserRoleId == id).ExecuteDeleteAsync(cancellationToken);
            await _wtDataContext.SiteUserRoleLinks.Where(x => x.UserRoleId == id).ExecuteDeleteAsync(cancellationToken);
            await _wtDataContext.AppUserRoles.Where(x => x.UserRoleId == id).ExecuteDeleteAsync(cancellationToken);
            return Result.Deleted;
        }, cancellationToken);
    }

    public async Task<ErrorOr<Created>> CreateUserRoleLinkAsync(int id, int userId, CancellationToken cancellationToken = default)
    {
        // Rejects a second link for the same role and user pair; the role and user ids themselves
        // are not checked to exist.
        var linkExists = await _wtDataContext.AppUserRoleLinks.FirstOrDefaultAsync(x => x.UserRoleId == id && x.AppUserId == userId, cancellationToken) != null;
        if (linkExists)
        {
            return Error.Conflict("General.Conflict", "User role link already exists.");
        }

        await _wtDataContext.AppUserRoleLinks.AddAsync(new AppUserRoleLink
        {
            UserRoleId = id,
            AppUserId = userId
        }, cancellationToken);
        await _wtDataContext.SaveChangesAsync(cancellationToken);
        return Result.Created;
    }

    public async Task<ErrorOr<Deleted>> DeleteUserRoleLinkAsync(int id, int userId, CancellationToken cancellationToken = default)
    {
        // The NotFound message names both ids, for example "User 7 not assigned to role 3".
        var link = await _wtDataContext.AppUserRoleLinks.FirstOrDefaultAsync(x => x.UserRoleId == id && x.AppUserId == userId, cancellationToken);
        if (link == null)
        {
            return Error.NotFound("General.NotFound", $"User {userId} not assigned to role {id}");
        }

        _wtDataContext.AppUserRoleLinks.Remove(link);
        await _wtDataContext.SaveChangesAsync(cancellationToken);
        return Result.Deleted;
    }

    public async Task<ErrorOr<Success>> UpdateRoleRightsAsync(int id, RoleRightsChangePayload payload, CancellationToken cancellationToken = default)
    {
        return await TransactionContextAsync<Success>(_wtDataContext, async () =>
        {
            // Both lists are deleted first, so a right listed in RightsToAdd that is already
            // linked is removed and added back once instead of being duplicated; for RightsToAdd
            // [2] and RightsToRemove [5], links to rights 2 and 5 are deleted and one link to 2 is
            // inserted.
            List<int> rightsToRemove = [.. payload.RightsToAdd, .. payload.RightsToRemove];
            await _wtDataContext.AppRoleRightLinks.Where(x => x.UserRoleId == id && rightsToRemove.Contains(x.AppRight.AppRightId)).ExecuteDeleteAsync(cancellationToken);

            // One new link is queued per id in RightsToAdd and all of them are written by the
            // single save that follows.
            await _wtDataContext.AppRoleRightLinks.AddRangeAsync(payload.RightsToAdd.Select(x => new AppRoleRightLink
            {
                UserRoleId = id,
                AppRightId = x
            }), cancellationToken);
            await _wtDataContext.SaveChangesAsync(cancellationToken);
            return Result.Success;
        }, cancellationToken);
    }

    /// <summary>
    /// OData options are applied to an untracked rights set, as in GetRoles and GetUsers.
    /// </summary>
    public ODataResult GetRights(ODataQueryOptions<AppUserRight> options)
    {
        return options.Query(_wtDataContext.AppUserRights.AsNoTracking());
    }
}
