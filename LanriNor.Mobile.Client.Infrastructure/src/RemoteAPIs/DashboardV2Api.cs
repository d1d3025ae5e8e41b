/*
 * Client for the v2 dashboard endpoints, covering dashboard categories and dashboards. The
 * constructor switches the URL prefix to "api/wt/v2/". Only categories can be read here, and that
 * read carries the cache query parameter. Every create, update or delete on either controller
 * invalidates the one shared cache key before sending. Creates put the DashboardRights value into
 * the path, while updates send the DTO to the bare controller URL, so the target is identified
 * only by the request body.
 */
namespace LanriNor.Mobile.Client.Infrastructure.RemoteAPIs;

using ErrorOr;
using LanriNor.Mobile.Client.Application.Features.RemoteApis;
using LanriNor.Mobile.Client.Infrastructure.Http;
using LanriNor.Mobile.Shared.Domain.Dtos.Dashboard.V2;
using LanriNor.Mobile.Shared.Domain.Models.DashboardV2;

/// <inheritdoc />
internal class DashboardV2Api : RemoteApiBase, IDashboardV2Api
{
    /// <summary>
    /// A single key covers both controllers, so a dashboard write also invalidates the entry that
    /// the category read uses.
    /// </summary>
    private const string CacheKey = "DashboardV2Api_CacheId";
    private const string CategoriesControllerName = "Categories";
    private const string DashboardsControllerName = "Dashboards";

    public DashboardV2Api(IApiHttpService apiHttpService) : base(apiHttpService)
    {
        // Set in the constructor, before any method builds a URL.
        DefaultApiPrefix = "api/wt/v2/";
    }

    public async Task<ErrorOr<IEnumerable<DashboardCategoryDto>>> GetCategoriesAsync(CancellationToken cancellationToken = default)
    {
        return await ApiHttpService.GetAsync<IEnumerable<DashboardCategoryDto>>(
            GetUrl(CategoriesControllerName)
                .AppendQueryParam(CacheQueryParamName, GetCacheEntry(CacheKey))
                .ToUri(),
            cancellationToken
        );
    }

    public async Task<ErrorOr<int>> CreateDashboardCategoryAsync(DashboardRights defaultRight, DashboardCategoryDto request, CancellationToken cancellationToken = default)
    {
        InvalidateCacheEntry(CacheKey);

        // ToString on the enum gives the member name, so a right named Read posts to
        // Categories/Read; the server's reply is read as an int.
        return await ApiHttpService.PostAsync<DashboardCategoryDto, int>(
            GetUrl(CategoriesControllerName).AppendPathSegment(defaultRight.ToString()).ToUri(),
            request,
            cancellationToken
        );
    }

    public async Task<ErrorOr<int>> UpdateDashboardCategoryAsync(DashboardCategoryDto request, CancellationToken cancellationToken = default)
    {
        InvalidateCacheEntry(CacheKey);

        // The path has no id, so the category to update is taken from the request body.
        return await ApiHttpService.PutAsync<DashboardCategoryDto, int>(
            GetUrl(CategoriesControllerName).ToUri(),
            request,
            cancellationToken
        );
    }

    public async Task<ErrorOr<Success>> DeleteDashboardCategoryAsync(int id, CancellationToken cancellationToken = default)
    {
        InvalidateCacheEntry(CacheKey);

        // DELETE Categories/{id}; the result only reports success or errors.
        return await ApiHttpService.DeleteAsync<Success>(
            GetUrl(CategoriesControllerName).AppendPathSegment(id).ToUri(),
            cancellationToken
        );
    }

    public async Task<ErrorOr<int>> CreateDashboardAsync(DashboardRights defaultRight, DashboardDto request, CancellationToken cancellationToken = default)
    {
        InvalidateCacheEntry(CacheKey);

        // Same pattern as category creation: the right's name becomes a path segment under
        // Dashboards, and an int is read back.
        return await ApiHttpService.PostAsync<DashboardDto, int>(
            GetUrl(DashboardsControllerName).AppendPathSegment(defaultRight.ToString()).ToUri(),
            request,
            cancellationToken
        );
    }

    public async Task<ErrorOr<int>> UpdateDashboardAsync(DashboardDto request, CancellationToken cancellationToken = default)
    {
        InvalidateCacheEntry(CacheKey);

        // As with categories, the path has no id; the dashboard is identified by the body.
        return await ApiHttpService.PutAsync<DashboardDto, int>(
            GetUrl(DashboardsControllerName).ToUri(),
            request,
            cancellationToken
        );
    }

    public async Task<ErrorOr<Success>> DeleteDashboardAsync(int id, CancellationToken cancellationToken = default)
    {
        InvalidateCacheEntry(CacheKey);

        return await ApiHttpService.DeleteAsync<Success>(
            GetUrl(DashboardsControllerName).AppendPathSegment(id).ToUri(),
            cancellationToken
        );
    }
}
