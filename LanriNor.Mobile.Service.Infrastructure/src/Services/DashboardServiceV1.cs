/*
 * Serves dashboard categories and dashboards from a repository, routing each call through caching
 * helpers inherited from ServiceBase. Reads go through GetOrCreateAsync under a fixed key. The
 * category read then filters its result per caller by read permission. Create, update and delete
 * calls go through ExpireAsync and, only on success, also call RemoveAsync for the other entity
 * type, so both category and dashboard caching is touched after a change. Every method returns
 * ErrorOr, so repository errors reach callers as values.
 */
using ErrorOr;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.OData.Query;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Logging;
using LanriNor.Mobile.Service.Application.Dtos.OData;
using LanriNor.Mobile.Service.Application.Repositories;
using LanriNor.Mobile.Service.Application.Serialization;
using LanriNor.Mobile.Service.Application.Services;
using LanriNor.Mobile.Service.Domain.Models.Permissions;
using LanriNor.Mobile.Shared.Domain.Dtos.Dashboard.V1;
using LanriNor.Mobile.Shared.Domain.Entities.Web.DashboardVer1;
using Dashboard = LanriNor.Mobile.Shared.Domain.Entities.Web.DashboardVer1.Dashboard;

namespace LanriNor.Mobile.Service.Infrastructure.Services;

/// <summary>
/// Any caller compiled against this class gets an obsolete warning.
/// </summary>
[Obsolete("This service is deprecated and will be removed in future versions.")]
class DashboardServiceV1 : ServiceBase, IDashboardServiceV1
{
    private readonly IPermissionServiceV1 _permissionService;
    private readonly IDashboardRepositoryV1 _dashboardRepository;
    /// <summary>
    /// Each key is a fixed string, so every call of a read method uses the same key whatever its
    /// arguments.
    /// </summary>
    private const string CACHE_KEY_GET_CATEGORIES = "GetCategories";
    private const string CACHE_KEY_GET_DASHBOARDS = "GetDashboards";

    public DashboardServiceV1(ILogger<DashboardServiceV1> logger, IMemoryCache cache,
        IHttpContextAccessor httpContextAccessor,
        IJsonSerialization jsonSerialization,
        IPermissionServiceV1 permissionService,
        IDashboardRepositoryV1 dashboardRepository) : base(logger, cache, httpContextAccessor, jsonSerialization)
    {
        _permissionService = permissionService;
        _dashboardRepository = dashboardRepository;
    }

    public async Task<ErrorOr<IEnumerable<DashboardCategoryDto>>> GetCategoriesAsync(CancellationToken cancellationToken = default)
    {
        // The cached list is shared by all callers, so permission filtering has to happen after
        // this call, not inside it.
        var result = await GetOrCreateAsync<DashboardCategory, IEnumerable<DashboardCategoryDto>>(CACHE_KEY_GET_CATEGORIES, () => _dashboardRepository.GetCategoriesAsync(cancellationToken), useQuery: true);
        if (result.IsError)
        {
            // An error is passed back unchanged and no permission checks run.
            return result;
        }
        List<DashboardCategoryDto> categories = [];
        // Checks are awaited one at a time. For example, with three categories, one denied and two
        // holding two dashboards each, this makes three category checks and four dashboard checks.
        foreach (var category in result.Value)
        {
            // Check if user has permission for category
            if (!await _permissionService.HasPermissionForAsync(new Category(category.Id), Right.Read, cancellationToken))
            {
                continue;
            }

            // Filter dashboards the user has permission for
            var dashboards = new List<DashboardDto>();
            // Dashboards of a denied category are never checked, because the loop continues before
            // reaching here.
            foreach (var dashboard in category.Dashboards)
            {
                if (await _permissionService.HasPermissionForAsync(new Domain.Models.Permissions.Dashboard(dashboard.Id), Right.Read, cancellationToken))
                {
                    dashboards.Add(dashboard);
                }
            }

            // Only include category if user has permission (can add only authorized dashboards)
            categories.Add(new DashboardCategoryDto
            {
                Id = category.Id,
                Name = category.Name,
                Description = category.Description,
                Dashboards = dashboards
            });
        }

        return categories;
    }

    public async Task<ErrorOr<int>> CreateOrUpdateCategoryAsync(string userName, NewDashboardCategoryDto dashboardCategory, int? id, CancellationToken cancellationToken = default)
    {
        // The caching helper is typed on DashboardCategory here, while RemoveAsync below targets
        // Dashboard.
        var result = await ExpireAsync<DashboardCategory, int>(() => _dashboardRepository.CreateOrUpdateCategoryAsync(userName, dashboardCategory, id, cancellationToken));
        if (!result.IsError)
        {
            // This runs only on success, so a failed write leaves the dashboard caching untouched.
            await RemoveAsync<Dashboard>();
        }
        return result;
    }

    public async Task<ErrorOr<int>> CreateOrUpdateDashboardAsync(string userName, int categoryId, NewDashboardDto newDashboard, int? dashboardId, CancellationToken cancellationToken = default)
    {
        var result = await ExpireAsync<Dashboard, int>(() => _dashboardRepository.CreateOrUpdateDashboardAsync(userName, categoryId, newDashboard, dashboardId, cancellationToken));
        if (!result.IsError)
        {
            // This runs only on success, so categories, which carry their dashboards, are
            // refreshed after a dashboard change.
            await RemoveAsync<DashboardCategory>();

        }
        return result;
    }

    public async Task<ErrorOr<Success>> DeleteCategoryAsync(int id, CancellationToken cancellationToken = default)
    {
        // Like the other writes, this calls RemoveAsync only after the repository call succeeds.
        var result = await ExpireAsync<Dashboard, Success>(() => _dashboardRepository.DeleteCategoryAsync(id, cancellationToken));
        if (!result.IsError)
        {
            await RemoveAsync<DashboardCategory>();
        }
        return result;
    }

    public async Task<ErrorOr<Success>> DeleteDashboardAsync(int id, CancellationToken cancellationToken = default)
    {
        var result = await ExpireAsync<Dashboard, Success>(() => _dashboardRepository.DeleteDashboardAsync(id, cancellationToken));
        if (!result.IsError)
        {
            await RemoveAsync<DashboardCategory>();
        }
        return result;
    }

    public async Task<ErrorOr<ODataResult>> GetDashboardsAsync(ODataQueryOptions<Dashboard> options, CancellationToken cancellationToken = default)
    {
        // The repository call is synchronous, so its result is wrapped with ToErrorOr and
        // Task.FromResult to fit the async factory. The key does not include options, so different
        // OData queries share one key.
        return await GetOrCreateAsync<Dashboard, ODataResult>(CACHE_KEY_GET_DASHBOARDS, () => Task.FromResult(_dashboardRepository.GetDashboards(options).ToErrorOr()), useQuery: true);
    }
}
