/*
 * Serves dashboard categories and dashboards with per-item permission checks, and wraps their
 * create, update and delete operations. Reads go through the base class's GetOrCreateAsync with
 * the repository as factory. After that, categories and dashboards without Read permission are
 * filtered out on every call. Each write first checks the matching right for the item and returns
 * a Forbidden error without calling the repository when it is missing. Otherwise it runs the
 * repository call inside ExpireAsync and calls RemoveAsync for DashboardCategoryV2 only when the
 * result is not an error.
 */
using ErrorOr;

using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Logging;
using Microsoft.EntityFrameworkCore;

using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using LanriNor.Mobile.Service.Application.Repositories;
using LanriNor.Mobile.Service.Application.Serialization;
using LanriNor.Mobile.Service.Application.Services;
using LanriNor.Mobile.Service.Infrastructure.Persistence;
using LanriNor.Mobile.Shared.Domain.Dtos.Dashboard.V2;
using LanriNor.Mobile.Shared.Domain.Entities.Web.DashboardVer2;
using LanriNor.Mobile.Shared.Domain.Models.DashboardV2;

using Microsoft.AspNetCore.Http;

namespace LanriNor.Mobile.Service.Infrastructure.Services;

internal class DashboardServiceV2 : ServiceBase, IDashboardServiceV2
{
    private readonly IPermissionServiceV2 _permissionService;
    private readonly IDashboardRepositoryV2 _dashboardRepository;
    /// <summary>
    /// Used only by CreatePermissionsForRolesAsync, to read all role ids from AppUserRoles.
    /// </summary>
    private readonly WTDataDbContext _dataDbContext;

    /// <summary>
    /// Key passed to GetOrCreateAsync for the unfiltered category list that the repository returns.
    /// </summary>
    const string CACHE_KEY_GET_CATEGORIES = "GetCategoriesV2";

    /// <summary>
    /// Shared description for every Forbidden error returned when a permission check fails.
    /// </summary>
    const string NEED_PERMISSION_DESCRIPTION = "Permission required for the operation.";

    public DashboardServiceV2(
        ILogger<DashboardServiceV2> logger,
        IMemoryCache cache,
        IHttpContextAccessor httpContextAccessor,
        IJsonSerialization jsonSerialization,

        IPermissionServiceV2 permissionService,
        IDashboardRepositoryV2 dashboardRepository,
        WTDataDbContext dataDbContext) : base(logger, cache, httpContextAccessor, jsonSerialization)
    {
        _permissionService = permissionService;
        _dashboardRepository = dashboardRepository;
        _dataDbContext = dataDbContext;
    }

    public async Task<ErrorOr<IEnumerable<DashboardCategoryDto>>> GetCategoriesAsync(CancellationToken cancellationToken = default)
    {
        // The factory returns every category from the repository. Filtering happens in the
        // ThenAsync step below, outside the factory, so it runs on every call whatever the source
        // of the list.
        return await GetOrCreateAsync<DashboardCategoryV2, IEnumerable<DashboardCategoryDto>>(
            cacheKey: CACHE_KEY_GET_CATEGORIES,
            func: () => _dashboardRepository.GetCategoriesAsync(cancellationToken),
            useQuery: true)
            .ThenAsync(async allCategories =>
            {
                var categories = new List<DashboardCategoryDto>();

                foreach (var category in allCategories)
                {
                    // A category without Read is dropped together with all its dashboards, even
                    // readable ones. Each check is awaited one after another. Example: category A
                    // is readable and has dashboards 1, 2 and 3, with 2 unreadable; category B is
                    // unreadable. The result is just A, with dashboards 1 and 3.
                    if (await _permissionService.HasPermissionForAsync(category.Id, DashboardTypes.Category, DashboardRights.Read, cancellationToken))
                    {
                        var dashboards = new List<DashboardDto>();

                        foreach (var dashboard in category.Dashboards)
                        {
                            if (await _permissionService.HasPermissionForAsync(dashboard.Id, DashboardTypes.Dashboard, DashboardRights.Read, cancellationToken))
                            {
                                dashboards.Add(dashboard);
                            }
                        }

                        // The with expression builds a copy that carries only the permitted
                        // dashboards, so the items in allCategories keep their full Dashboards
                        // lists.
                        categories.Add(category with { Dashboards = dashboards });
                    }
                }

                return (IEnumerable<DashboardCategoryDto>)categories;
            });
    }

    public async Task<ErrorOr<Created>> CreateCategoryAsync(DashboardRights defaultRight, string userName, DashboardCategoryDto dashboardCategory, CancellationToken cancellationToken = default)
    {
        // The Create right is checked against the Id carried by the incoming DTO.
        if (await _permissionService.HasPermissionForAsync(dashboardCategory.Id, DashboardTypes.Category, DashboardRights.Create, cancellationToken) == false)
        {
            return Error.Forbidden("General.Forbidden", description: NEED_PERMISSION_DESCRIPTION);
        }

        // The steps run in order and the first error stops the chain. The category is created,
        // then reloaded by UniqueId so its stored Id is available, then defaultRight is granted to
        // every role that lacks a permission on that Id.
        var result = await ExpireAsync<DashboardCategoryV2, Created>(async () =>
            await _dashboardRepository.CreateCategoryAsync(userName, dashboardCategory, cancellationToken)
                .ThenAsync(async _ => await _dashboardRepository.GetCategoryByUniqueIdAsync(dashboardCategory.UniqueId, cancellationToken))
                .ThenAsync(async createdCategory => await CreatePermissionsForRolesAsync(createdCategory.Id, DashboardTypes.Category, defaultRight, cancellationToken))
                .Then(_ => Result.Created)
            );

        // The DashboardCategoryV2 entry is removed only when no error came back. A failure in the
        // permission step after the category was created still counts as an error here, so the
        // entry is left as it is.
        if (result.IsError == false)
        {
            await this.RemoveAsync<DashboardCategoryV2>();
        }

        return result;
    }

    public async Task<ErrorOr<Created>> CreateDashboardAsync(DashboardRights defaultRight, string userName, DashboardDto dashboard, CancellationToken cancellationToken = default)
    {
        if (await _permissionService.HasPermissionForAsync(dashboard.Id, DashboardTypes.Dashboard, DashboardRights.Create, cancellationToken) == false)
        {
            return Error.Forbidden("General.Forbidden", description: NEED_PERMISSION_DESCRIPTION);
        }

        // Same chain as CreateCategoryAsync, using the dashboard's Id. The category type's entry
        // is still the one removed, because dashboards are returned as part of categories by
        // GetCategoriesAsync.
        var result = await ExpireAsync<DashboardCategoryV2, Created>(async () =>
            await _dashboardRepository.CreateDashboardAsync(userName, dashboard, cancellationToken)
                .ThenAsync(async _ => await _dashboardRepository.GetDashboardByUniqueIdAsync(dashboard.UniqueId, cancellationToken))
                .ThenAsync(async createdDashboard => await CreatePermissionsForRolesAsync(createdDashboard.Id, DashboardTypes.Dashboard, defaultRight, cancellationToken))
                .Then(_ => Result.Created)
            );

        if (result.IsError == false)
        {
            await this.RemoveAsync<DashboardCategoryV2>();
        }

        return result;
    }

    public async Task<ErrorOr<Updated>> UpdateCategoryAsync(string userName, DashboardCategoryDto dashboardCategory, CancellationToken cancellationToken = default)
    {
        if (await _permissionService.HasPermissionForAsync(dashboardCategory.Id, DashboardTypes.Category, DashboardRights.Update, cancellationToken) == false)
        {
            return Error.Forbidden("General.Forbidden", description: NEED_PERMISSION_DESCRIPTION);
        }

        // Unlike the create paths, no permission rows are added. Only the repository's Updated or
        // error result is passed back.
        var result = await ExpireAsync<DashboardCategoryV2, Updated>(async () =>
            await _dashboardRepository.UpdateCategoryAsync(userName, dashboardCategory, cancellationToken)
            );

        if (result.IsError == false)
        {
            await this.RemoveAsync<DashboardCategoryV2>();
        }
        return result;
    }

    public async Task<ErrorOr<Updated>> UpdateDashboardAsync(string userName, DashboardDto dashboard, CancellationToken cancellationToken = default)
    {
        if (await _permissionService.HasPermissionForAsync(dashboard.Id, DashboardTypes.Dashboard, DashboardRights.Update, cancellationToken) == false)
        {
            return Error.Forbidden("General.Forbidden", description: NEED_PERMISSION_DESCRIPTION);
        }

        var result = await ExpireAsync<DashboardCategoryV2, Updated>(async () =>
            await _dashboardRepository.UpdateDashboardAsync(userName, dashboard, cancellationToken)
            );

        if (result.IsError == false)
        {
            await this.RemoveAsync<DashboardCategoryV2>();
        }
        return result;
    }

    public async Task<ErrorOr<Deleted>> DeleteCategoryAsync(int id, CancellationToken cancellationToken = default)
    {
        // Delete takes just the id, so the permission check and the repository call use that same
        // value.
        if (await _permissionService.HasPermissionForAsync(id, DashboardTypes.Category, DashboardRights.Delete, cancellationToken) == false)
        {
            return Error.Forbidden("General.Forbidden", description: NEED_PERMISSION_DESCRIPTION);
        }

        var result = await ExpireAsync<DashboardCategoryV2, Deleted>(async () =>
              await _dashboardRepository.DeleteCategoryAsync(id, cancellationToken)
            );

        if (result.IsError == false)
        {
            await this.RemoveAsync<DashboardCategoryV2>();
        }
        return result;
    }

    public async Task<ErrorOr<Deleted>> DeleteDashboardAsync(int id, CancellationToken cancellationToken = default)
    {
        if (await _permissionService.HasPermissionForAsync(id, DashboardTypes.Dashboard, DashboardRights.Delete, cancellationToken) == false)
        {
            return Error.Forbidden("General.Forbidden", description: NEED_PERMISSION_DESCRIPTION);
        }

        var result = await ExpireAsync<DashboardCategoryV2, Deleted>(async () =>
            await _dashboardRepository.DeleteDashboardAsync(id, cancellationToken)
            );

        if (result.IsError == false)
        {
            await this.RemoveAsync<DashboardCategoryV2>();
        }
        return result;
    }

    private async Task<ErrorOr<Success>> CreatePermissionsForRolesAsync(int id, DashboardTypes dashboardType, DashboardRights right, CancellationToken cancellationToken)
    {
        // Every role id in AppUserRoles is loaded, unfiltered, as the candidate set for default
        // permissions.
        var roleIds = await _dataDbContext.AppUserRoles.Select(role => role.UserRoleId).ToListAsync(cancellationToken);

        // Except removes the roles that already hold a permission for this item and also drops
        // duplicate ids. Example: roles 1, 2 and 3, with 2 already holding a permission, leave 1
        // and 3; each of them gets a new row with the given right.
        return await (await _permissionService.GetExistingUserRoleIdsWhichHasPermissionAsync(id, roleIds, dashboardType, cancellationToken))
            .Then(ids => roleIds.Except(ids))
            .ThenAsync(async missingRoleIds =>
            {
                var permissions = new List<PermissionDto>();

                foreach (var missingRoleId in missingRoleIds)
                {
                    permissions.Add(new PermissionDto()
                    {
                        RoleId = missingRoleId,
                        DashboardCategoryId = dashboardType == DashboardTypes.Category ? id : null,
                        DashboardId = dashboardType == DashboardTypes.Dashboard ? id : null,
                        Right = right
                    });
                }

                // When every role already has a permission, the list is empty and is still passed
                // to CreateOrUpdateBatchAsync. Its result becomes the result of the whole method.
                return await _permissionService.CreateOrUpdateBatchAsync(permissions, cancellationToken);
            });
    }
}
