using System.Linq;
using ErrorOr;
using LanriNor.Mobile.Service.Application.Repositories;
using LanriNor.Mobile.Service.Application.Services;
using LanriNor.Mobile.Service.Application.Serialization;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Logging;
using LanriNor.Mobile.Shared;
using LanriNor.Mobile.Shared.Domain.Dtos.Dashboard.V2;
using LanriNor.Mobile.Shared.Domain.Entities.Data;
using LanriNor.Mobile.Shared.Domain.Models.DashboardV2;
using LanriNor.Mobile.Service.Infrastructure.Persistence;
using Microsoft.EntityFrameworkCore;
using LanriNor.Mobile.Service.Infrastructure.Extensions;

namespace LanriNor.Mobile.Service.Infrastructure.Services;

/// <summary>
/// Service for managing dashboard permissions (v2).
/// This service handles in-memory (cache) permission retrieval and batch updates via repository pattern.
/// </summary>
internal class PermissionServiceV2 : ServiceBase, IPermissionServiceV2
{
    /// <summary>
    /// Repository for permission-related data operations.
    /// </summary>
    private readonly IPermissionRepository _permissionRepository;

    /// <summary>
    /// Database context for WT Data operations (used for user/role lookups).
    /// </summary>
    private readonly WTDataDbContext _wtDataDbContext;

    /// <summary>
    /// Key used to store the permissions list in the in-memory cache.
    /// </summary>
    private const string PERMISSIONS_CACHE_KEY = "PermissionsV2";

    /// <summary>
    /// Initializes a new instance of the PermissionServiceV2 class.
    /// </summary>
    /// <param name="logger">Logger instance for logging service operations.</param>
    /// <param name="cache">Memory cache instance for caching permissions.</param>
    /// <param name="httpContextAccessor">HttpContext accessor for authentication checks.</param>
    /// <param name="jsonSerialization">JSON serialization service.</param>
    /// <param name="permissionRepository">Repository for permission data access.</param>
    /// <param name="wtDataDbContext">Database context for WT Data operations.</param>
    public PermissionServiceV2(ILogger<PermissionServiceV2> logger,
        IMemoryCache cache, 
        IHttpContextAccessor httpContextAccessor,
        IJsonSerialization jsonSerialization,
        IPermissionRepository permissionRepository,
        WTDataDbContext wtDataDbContext)
        : base(logger, cache, httpContextAccessor, jsonSerialization)
    {
        _permissionRepository = permissionRepository;
        _wtDataDbContext = wtDataDbContext;
    }

    /// <summary>
    /// Asynchronously retrieves all dashboard permissions from cache.
    /// If cache is empty, it will fetch from repository and cache the result.
    /// </summary>
    /// <param name="cancellationToken">Optional cancellation token.</param>
    /// <returns>List of <see cref="PermissionDto"/> objects.</returns>
    public async Task<ErrorOr<IEnumerable<PermissionDto>>> GetAsync(CancellationToken cancellationToken = default)
    {
        return await GetPermissionsFromCacheAsync(cancellationToken);
    }

    /// <summary>
    /// Determines whether a specific dashboard category or dashboard exists in the list
    /// of permissions for a given user role and dashboard type.
    /// </summary>
    /// <param name="id">The ID of the dashboard category or dashboard to check.</param>
    /// <param name="userRoleId">The user role ID to check permissions for.</param>
    /// <param name="dashboardType">The type of dashboard (Category or Dashboard).</param>
    /// <param name="cancellationToken">Optional cancellation token.</param>
    /// <returns>
    /// A task that represents the asynchronous operation.
    /// The task result contains a <see cref="ErrorOr.Success"/> if permission exists; otherwise, an <see cref="ErrorOr.Error"/>.
    /// </returns>
    public async Task<ErrorOr<Success>> IsPermissionExistAsync(int id, int userRoleId, DashboardTypes dashboardType, CancellationToken cancellationToken = default) =>
        await GetPermissionsFromCacheAsync(cancellationToken)
                .Then<IEnumerable<PermissionDto>, Success>(permissions =>
                {
                    // Stays false for dashboard types other than Category and Dashboard, so those
                    // always end in NotFound.
                    bool Exists = false;

                    if (dashboardType == DashboardTypes.Category)
                    {
                        // Only rows for this exact role count. A user's other roles are not
                        // considered, unlike in HasPermissionForAsync.
                        Exists = permissions.Any(p => p.DashboardCategoryId == id && dashboardType == DashboardTypes.Category && p.RoleId == userRoleId);
                    }
                    else if (dashboardType == DashboardTypes.Dashboard)
                    {
                        Exists = permissions.Any(p => p.DashboardId == id && dashboardType == DashboardTypes.Dashboard && p.RoleId == userRoleId);
                    }

                    // A missing permission is reported as NotFound rather than Forbidden, so
                    // callers can tell it apart from the authorization failures returned by the
                    // write methods.
                    return Exists ? Result.Success : Error.NotFound("General.NotFound");
                });

    /// <summary>
    /// Returns the list of user role IDs that already have a permission record for the specified
    /// dashboard category or dashboard. Used to determine which role assignments are new
    /// and should trigger a connected users refresh signal.
    /// </summary>
    /// <param name="id">The dashboard category ID or dashboard ID.</param>
    /// <param name="userRoleIds">The user role IDs to check.</param>
    /// <param name="dashboardType">The dashboard type (Category or Dashboard).</param>
    /// <param name="cancellationToken">Optional cancellation token.</param>
    /// <returns>
    /// List of user role IDs that already have at least one permission record (regardless of rights).
    /// </returns>
    public async Task<ErrorOr<IEnumerable<int>>> GetExistingUserRoleIdsWhichHasPermissionAsync(int id, IEnumerable<int> userRoleIds, DashboardTypes dashboardType, CancellationToken cancellationToken = default) =>
        await GetPermissionsFromCacheAsync(cancellationToken)
                .Then(permissions =>
                {
                    if (dashboardType == DashboardTypes.Category)
                    {
                        // One role id is yielded per matching record, so a role with several
                        // records for this item appears more than once. userRoleIds is read
                        // lazily, when the result is enumerated.
                        return permissions.Where(p => p.DashboardCategoryId == id && dashboardType == DashboardTypes.Category && userRoleIds.Contains(p.RoleId))
                            .Select(p => p.RoleId);
                    }
                    else if (dashboardType == DashboardTypes.Dashboard)
                    {
                        return permissions.Where(p => p.DashboardId == id && dashboardType == DashboardTypes.Dashboard && userRoleIds.Contains(p.RoleId))
                            .Select(p => p.RoleId);
                    }

                    // Dashboard types other than Category and Dashboard give an empty list, not an
                    // error.
                    return Enumerable.Empty<int>();
                });

    /// <summary>
    /// Creates or updates a permission record for the current authenticated user.
    /// </summary>
    /// <param name="permission">The <see cref="PermissionDto"/> containing permission details to create or update.</param>
    /// <param name="cancellationToken">Optional cancellation token.</param>
    /// <returns>
    /// A task that represents the asynchronous operation.
    /// The task result contains a <see cref="Success"/> on success; otherwise, an <see cref="Error"/>.
    /// </returns>
    public async Task<ErrorOr<Success>> CreateOrUpdateAsync(PermissionDto permission, CancellationToken cancellationToken = default)
    {
        /* The method retrieves the current user's login/username from the HTTP context. */
        var login = HttpContextAccessor.HttpContext?.User?.Identity?.Name?.ToLower();

        /* Any permission change (users, roles, rights, visibility, or metadata) must be
           performed by an administrator or by a caller holding the UpdateVisibility right on
           the target dashboard or category. We short-circuit on admins to avoid an extra
           permission lookup. */
        bool isAuthorized = await IsAdminAsync(cancellationToken);
        if (!isAuthorized)
        {
            // The category id takes precedence over the dashboard id. If neither is set,
            // isAuthorized stays false and a non-admin gets Forbidden.
            if (permission.DashboardCategoryId.HasValue)
            {
                isAuthorized = await HasPermissionForAsync(permission.DashboardCategoryId.Value, DashboardTypes.Category, DashboardRights.UpdateVisibility, cancellationToken);
            }
            else if (permission.DashboardId.HasValue)
            {
                isAuthorized = await HasPermissionForAsync(permission.DashboardId.Value, DashboardTypes.Dashboard, DashboardRights.UpdateVisibility, cancellationToken);
            }
        }

        if (!isAuthorized)
        {
            // Returned before any cache change or write, so a rejected call leaves both the cache
            // and the stored permissions untouched.
            return Error.Forbidden("General.Forbidden", "You do not have permission to manage permissions for this item.");
        }

        /* The PermissionRepository will handle the actual database or other persistence-related operation. 
         The method returns the result from the repository, which could be success (true) or failure (false). */
        await ExpirePermissionsCacheAsync(cancellationToken);
        // The lowercased login is passed as the acting user. It is null when the request has no
        // authenticated name, but such a caller only gets this far if the authorization checks
        // passed.
        return await _permissionRepository.CreateOrUpdateAsync(login, permission, cancellationToken);
    }

    /// <summary>
    /// Creates or updates multiple permission records for the current authenticated user in a single operation.
    /// The whole batch is rejected when the caller lacks the required right on the dashboard or category referenced by any of its entries.
    /// </summary>
    /// <param name="permissions">The collection of <see cref="PermissionDto"/> objects containing permission details to create or update.</param>
    /// <param name="cancellationToken">Optional cancellation token.</param>
    /// <returns>
    /// A task that represents the asynchronous operation.
    /// The task result contains a <see cref="Success"/> value indicating completion; otherwise, an <see cref="Error"/>.
    /// </returns>
    public async Task<ErrorOr<Success>> CreateOrUpdateBatchAsync(IEnumerable<PermissionDto> permissions, CancellationToken cancellationToken = default)
    {
        /* A null or empty batch is a client error — distinguish it from an authorization failure. */
        if (permissions is null)
        {
            // Null and empty batches return Validation errors before any user lookup, so they are
            // never reported as Forbidden.
            return Error.Validation("Permissions.Null", "The permissions collection cannot be null.");
        }
        // The collection is enumerated here, again for targets, and again by the repository. It
        // must therefore give the same items on each pass, such as a list rather than a one-shot
        // sequence.
        if (!permissions.Any())
        {
            return Error.Validation("Permissions.Empty", "The permissions collection cannot be empty.");
        }

        /* The method retrieves the current user's login/username from the HTTP context. */
        var login = HttpContextAccessor.HttpContext?.User?.Identity?.Name?.ToLower();

        /* Batch variant of the same UpdateVisibility check used per permission in CreateOrUpdateAsync:
           the caller must be an administrator or hold the UpdateVisibility right on the referenced
           dashboard or category. The batch is all-or-nothing, so every distinct dashboard or category
           referenced by its entries is evaluated. Admin short-circuits the check. */
        bool isAuthorized = await IsAdminAsync(cancellationToken);
        if (!isAuthorized)
        {
            // Starts as true so the loop can only revoke it. The batch was already checked to be
            // non-empty, so targets holds at least one pair and the loop always runs at least
            // once.
            isAuthorized = true;
            // Distinct on the (category, dashboard) pair means each target is checked once. For
            // example, five entries for category 7 and two for dashboard 3 give two lookups, not
            // seven.
            var targets = permissions
                .Select(p => (p.DashboardCategoryId, p.DashboardId))
                .Distinct()
                .ToList();

            foreach (var (dashboardCategoryId, dashboardId) in targets)
            {
                // An entry with neither id set leaves this false, which makes the whole batch
                // forbidden for non-admins. When both ids are set, only the category is checked.
                bool entryAuthorized = false;
                if (dashboardCategoryId.HasValue)
                {
                    entryAuthorized = await HasPermissionForAsync(dashboardCategoryId.Value, DashboardTypes.Category, DashboardRights.UpdateVisibility, cancellationToken);
                }
                else if (dashboardId.HasValue)
                {
                    entryAuthorized = await HasPermissionForAsync(dashboardId.Value, DashboardTypes.Dashboard, DashboardRights.UpdateVisibility, cancellationToken);
                }

                if (!entryAuthorized)
                {
                    isAuthorized = false;
                    break;
                }
            }
        }

        // Admins skip the loop entirely. Non-admins reach here with false if any single target
        // failed, and then nothing in the batch is written.
        if (!isAuthorized)
        {
            return Error.Forbidden("General.Forbidden", "You do not have permission to manage permissions for this item.");
        }

        /* The PermissionRepository will handle the actual database or other persistence-related operation. 
        The method returns the result from the repository, which could be success (true) or failure (false). */
        await ExpirePermissionsCacheAsync(cancellationToken);
        return await _permissionRepository.CreateOrUpdateBatchAsync(login, permissions, cancellationToken);
    }


    /// <summary>
    /// Removes the permissions cache entry so the next read fetches fresh data from the repository.
    /// Called after any write operation that changes the in-memory permissions list.
    /// </summary>
    /// <param name="cancellationToken">Optional cancellation token.</param>
    public async Task ExpirePermissionsCacheAsync(CancellationToken cancellationToken = default)
    {
        // Only the entry under PERMISSIONS_CACHE_KEY is removed, and the next
        // GetPermissionsFromCacheAsync call rebuilds it.
        await RemoveAsync<Shared.Domain.Dtos.Dashboard.V2.PermissionDto>(PERMISSIONS_CACHE_KEY, useQuery: false);
    }

    /// <summary>
    /// Checks whether the current authenticated user is an administrator.
    /// </summary>
    /// <param name="cancellationToken">Optional cancellation token.</param>
    /// <returns>True if the user is an admin, otherwise false.</returns>
    public async Task<bool> IsAdminAsync(CancellationToken cancellationToken = default)
    {
        /* Retrieve the authenticated user from the database */
        var userResult = await GetUser(cancellationToken);

        /* If retrieval failed, return false earlier. */
        if (userResult.IsError)
        {
            // A user that cannot be loaded is never treated as an administrator.
            return false;
        }

        return IsAdmin(userResult.Value);
    }

    /// <summary>
    /// Checks to see whether a user has a specific right for a given dashboard type (DashboardCategory or Dashboard) and their ID.
    /// </summary>
    /// <param name="id">The unique identifier of the DashboardCategory or Dashboard.</param>
    /// <param name="type">The type of dashboard (Category or Dashboard).</param>
    /// <param name="right">The right to check for (e.g., View, Modify, Delete).</param>
    /// <param name="cancellationToken">Optional cancellation token.</param>
    /// <returns>True if the user has the specified right for the given dashboard type and ID, false otherwise.</returns>
    public async Task<bool> HasPermissionForAsync(int id, DashboardTypes type, DashboardRights right, CancellationToken cancellationToken = default)
    {
        /* Retrieve the authenticated user from the database */
        var userResult = await GetUser(cancellationToken);

        /* If retrieval failed, return false earlier. */
        if (userResult.IsError)
        {
            // Without a loaded user there are no role links to match, so the right is denied.
            return false;
        }

        // The role links loaded by the Include above are used by the role match below.
        AppUser appUser = userResult.Value;

        /* Admins are granted implicit permission for all dashboards and categories.
         * Skipping the permission list lookup avoids having to seed admin rows into
         * PermissionCategory/PermissionDashboard for every existing (and new) dashboard. */
        if (IsAdmin(appUser))
        {
            // Admins return before the permission list is read, so their access never depends on
            // permission rows or on the cache contents.
            return true;
        }

        /* Retrieve the cached list of permissions */
        var permissionsResult = await GetPermissionsFromCacheAsync(cancellationToken);

        /* Check if user has the specified permission */
        if (permissionsResult.IsError)
        {
            return false;
        }

        return permissionsResult.Value.Any(p => (((p.DashboardCategoryId == id && type == DashboardTypes.Category)
                                              || (p.DashboardId == id && type == DashboardTypes.Dashboard))
                                          && (appUser.AppUserRoleLinks.Any(x => x.UserRoleId == p.RoleId) && p.Right.HasRight(right))));
    }


    /// <summary>
    ///  Retrieves the cached list of permissions.
    /// </summary>
    /// <param name="cancellationToken">A cancellation token that can be used to cancel the operation.</param>
    /// <returns>Asynchronously returns an <see cref="IEnumerable{PermissionDto}"/>.</returns>
    private async Task<ErrorOr<IEnumerable<PermissionDto>>> GetPermissionsFromCacheAsync(CancellationToken cancellationToken)
    {
        // The factory runs only when PERMISSIONS_CACHE_KEY is missing from the cache. Every read
        // path in this class goes through here, so removing this one key is enough to force a
        // reload.
        var result = await GetOrCreateAsync<PermissionDto, IEnumerable<PermissionDto>>(PERMISSIONS_CACHE_KEY,
               async () =>
               {
                   var permissionsResult = await _permissionRepository.GetAsync(cancellationToken);

                   // A repository failure is passed on as an error rather than an empty list, so
                   // callers see the failure and a later read can fetch the permissions again.
                   return permissionsResult.Match<ErrorOr<IEnumerable<PermissionDto>>>(
                       permissions => permissions.ToErrorOr(),
                       errors => errors);
               }, useQuery: false);

        // GetOrCreateAsync caches errors too, so a failed read is removed again.
        if (result.IsError)
        {
            await ExpirePermissionsCacheAsync(cancellationToken);
        }

        return result;
    }

    /// <summary>
    /// Retrieves the <see cref="AppUser"/> of the currently authenticated login name.
    /// </summary>
    /// <param name="cancellationToken">
    /// A <see cref="CancellationToken"/> used to propagate notification that the operation should be canceled.
    /// </param>
    /// <returns>
    /// The <see cref="AppUser"/> with the current login name, or an error if no matching user is found.
    /// </returns>
    private async Task<ErrorOr<AppUser>> GetUser(CancellationToken cancellationToken = default)
    {
        /* Get the current login name of the active user, use this 
           to bypass the permissions check for default user aka. Admin 
           and for all users that belongs to the Admin group. */
        var login = HttpContextAccessor.HttpContext?.User?.Identity?.Name?.ToLower();

        // Both sides are lowercased, so the name match ignores case. When there is no
        // authenticated name, login is null, no user matches, and callers treat the error as "not
        // admin" and "no right".
        return await _wtDataDbContext.AppUsers
            .Include(u => u.AppUserRoleLinks)
            .ThenInclude(ur => ur.UserRole)
            .FirstOrErrorAsync(x => x.Name.ToLower() == login, cancellationToken, "GetUser");
    }

    /// <summary>
    /// Determines whether the specified <see cref="AppUser"/> has administrative privileges.
    /// </summary>
    /// <param name="user">The <see cref="AppUser"/> to evaluate.</param>
    /// <returns>
    /// <c>true</c> if the user has administrative privileges; otherwise, <c>false</c>.
    /// </returns>
    private static bool IsAdmin (AppUser user)
    {
        // A user counts as admin by the user name "Admin" or by any linked role named "admins".
        // Both comparisons ignore case.
        return user.Name.Equals(SysConsts.AdminUser, StringComparison.OrdinalIgnoreCase) || user.AppUserRoleLinks.Any(ur => ur.UserRole.UserRole.Equals(SysConsts.AdminRole, StringComparison.OrdinalIgnoreCase));
    }
}
