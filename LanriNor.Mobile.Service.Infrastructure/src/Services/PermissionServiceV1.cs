/*
 * Decides whether the current HTTP user may act on a permission target, using a cached list of
 * permission rows mapped into domain permission objects. The rows are read from the web context,
 * mapped by target kind and stored in the memory cache under one fixed key until
 * ExpirePermissionsCacheAsync removes that entry. The user is looked up by name, ignoring case, in
 * the data context with role links and roles loaded. Admins skip the permission list, and a failed
 * cache lookup falls back to an empty list or false.
 */
using ErrorOr;
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Logging;
using LanriNor.Mobile.Service.Application.Serialization;
using LanriNor.Mobile.Service.Application.Services;
using LanriNor.Mobile.Service.Domain.Models.Permissions;
using LanriNor.Mobile.Service.Infrastructure.Persistence;
using LanriNor.Mobile.Shared;
using LanriNor.Mobile.Shared.Domain.Entities.Data;
using LanriNor.Mobile.Shared.Domain.Entities.Web.DashboardVer1;
using Permission = LanriNor.Mobile.Service.Domain.Models.Permissions.Permission;
using Dashboard = LanriNor.Mobile.Service.Domain.Models.Permissions.Dashboard;

namespace LanriNor.Mobile.Service.Infrastructure.Services;

[Obsolete("This service is using old Permission model.")]
internal class PermissionServiceV1 : ServiceBase, IPermissionServiceV1
{
    private const string PERMISSIONS_CACHE_KEY = "Permissions";

    private readonly WTRmpDbContext _wtWebDbContext;
    private readonly WTDataDbContext _wtDataDbContext;

    public PermissionServiceV1(
        ILogger<PermissionServiceV1> logger,
        IMemoryCache cache,
        IHttpContextAccessor httpContextAccessor,
        IJsonSerialization jsonSerialization,
        WTRmpDbContext wtWebDbContext,
        WTDataDbContext wtDataDbContext)
        : base(logger, cache, httpContextAccessor, jsonSerialization)
    {
        _wtWebDbContext = wtWebDbContext;
        _wtDataDbContext = wtDataDbContext;
    }

    public async Task<ICollection<Permission>> GetPermissionsAsync(CancellationToken cancellationToken = default)
    {
        // If the cache lookup yields an error, an empty list is returned instead of the error.
        return (await GetPermissionsFromCacheAsync()
            .Else(_ => new List<Permission>())).Value;
    }

    public async Task ExpirePermissionsCacheAsync(CancellationToken cancellationToken = default)
    {
        // Passes the same key, entity type and useQuery flag that GetPermissionsFromCacheAsync
        // uses for its cache entry.
        await this.RemoveAsync<Shared.Domain.Entities.Web.DashboardVer1.Permission>(PERMISSIONS_CACHE_KEY, useQuery: false);
    }

    public async Task<bool> IsAdminAsync(CancellationToken cancellationToken = default)
    {
        var user = await GetUser(cancellationToken);
        return IsAdmin(user);
    }

    public async Task<bool> HasPermissionForAsync(IPermissionTarget target, Right right, CancellationToken cancellationToken = default)
    {
        var user = await GetUser(cancellationToken);
        // Admins return before permissions are loaded, so they get true even when the cache lookup
        // fails.
        if (IsAdmin(user))
        {
            return true;
        }

        return (await GetPermissionsFromCacheAsync()
            .Then(permissions =>
            {
                // With no matching user, every role check is false and the result is false.
                var isInRole = new Func<int, bool>(id => user is { } && user.AppUserRoleLinks.Any(x => x.UserRoleId == id));
                // A grant needs an equal target, a role the user holds and the requested right;
                // null entries are skipped. For example, a user in role 3 asking about Category(5)
                // needs a row with RoleId 3, Target "Category" and TargetId "5".
                return permissions
                    .Any(p => p is { } && Equals(p.Target, target) && isInRole(p.RoleId) && p.HasRight(right));
            })
            .Else(_ => false)).Value;
    }

    #region private

    private async Task<ErrorOr<List<Permission>>> GetPermissionsFromCacheAsync()
    {
        return await this.GetOrCreateAsync<Shared.Domain.Entities.Web.DashboardVer1.Permission, List<Permission>>(
            cacheKey: PERMISSIONS_CACHE_KEY,
            func: () => Task.FromResult(BuildPermissions().ToErrorOr()),
            useQuery: false);
    }

    private List<Permission> BuildPermissions()
    {
        // Mapping runs in memory over every row, and rows MapPermission rejects stay in the list
        // as null entries.
        return _wtWebDbContext.PermissionsV1
            .AsEnumerable()
            .Select(MapPermission)
            .ToList();
    }

    private Permission MapPermission(Shared.Domain.Entities.Web.DashboardVer1.Permission p)
    {
        switch (p.Target)
        {
            // These targets carry a numeric id in TargetId; int.Parse throws on a null or
            // non-numeric value, which is caught, logged and turned into null.
            case nameof(Category):
            case nameof(Dashboard):
                try
                {
                    return new Permission()
                    {
                        Right = p.Right,
                        RoleId = p.RoleId,
                        Target = p.Target switch
                        {
                            nameof(Category) => new Category(int.Parse(p.TargetId)),
                            nameof(Dashboard) => new Dashboard(int.Parse(p.TargetId)),
                            _ => throw new ArgumentException($"Unsupported permission target {p.Target}.")
                        }
                    };
                }
                catch (Exception ex)
                {
                    if (Logger.IsEnabled(LogLevel.Error))
                    {
                        Logger.LogError(ex, "Unsupported permission target id: {Target} - {TargetId}", p.Target, p.TargetId);
                    }

                    return null;
                }
            // This target ignores TargetId and always uses the single shared instance.
            case nameof(ModifyPermission):
                return new()
                {
                    Right = p.Right,
                    RoleId = p.RoleId,
                    Target = ModifyPermission.Instance,
                };
            // Unknown target names are logged as warnings and mapped to null.
            default:
                if (Logger.IsEnabled(LogLevel.Warning))
                {
                    Logger.LogWarning("Unsupported permission target: {Target}", p.Target);
                }

                return null;
        }
    }

    private async Task<AppUser> GetUser(CancellationToken cancellationToken = default)
    {
        // Both this name and the stored name are lowercased, so the match ignores case.
        var name = HttpContextAccessor.HttpContext?.User?.Identity?.Name?.ToLower();

        return await _wtDataDbContext.AppUsers
            .Include(u => u.AppUserRoleLinks)
            .ThenInclude(ur => ur.UserRole)
            .Where(x => x.Name.ToLower() == name)
            .FirstOrDefaultAsync(cancellationToken);
    }

    private static bool IsAdmin(AppUser user)
    {
        // A user is admin by the admin user name or by any role named as the admin role, ignoring
        // case; reading UserRole relies on the Include in GetUser.
        return user is { } && (user.Name.Equals(SysConsts.AdminUser, StringComparison.OrdinalIgnoreCase) ||
               user.AppUserRoleLinks.Any(ur => ur.UserRole.UserRole.Equals(SysConsts.AdminRole, StringComparison.OrdinalIgnoreCase)));
    }

    #endregion
}
