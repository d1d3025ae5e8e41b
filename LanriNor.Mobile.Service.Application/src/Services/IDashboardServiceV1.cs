/*
 * Marked obsolete: an older dashboard service that lists categories, creates or updates categories
 * and dashboards, deletes either by id, and lists dashboards through OData. Create and update
 * share one method per kind, each taking a nullable id and returning an int.
 */
using ErrorOr;
using Microsoft.AspNetCore.OData.Query;
using LanriNor.Mobile.Service.Application.Dtos.OData;
using LanriNor.Mobile.Shared.Domain.Dtos.Dashboard.V1;
using LanriNor.Mobile.Shared.Domain.Entities.Web.DashboardVer1;

namespace LanriNor.Mobile.Service.Application.Services;

[Obsolete("This service is deprecated and will be removed in future versions.")]
public interface IDashboardServiceV1
{
    Task<ErrorOr<IEnumerable<DashboardCategoryDto>>> GetCategoriesAsync(
        CancellationToken cancellationToken = default);

    /// <summary>
    /// One method covers both create and update, steered by the nullable id; on success it yields
    /// an int.
    /// </summary>
    Task<ErrorOr<int>> CreateOrUpdateCategoryAsync(
        string userName,
        NewDashboardCategoryDto dashboardCategory,
        int? id,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// The dashboard is tied to a category id, and a nullable dashboard id steers create or update
    /// in this one call.
    /// </summary>
    Task<ErrorOr<int>> CreateOrUpdateDashboardAsync(
        string userName,
        int categoryId,
        NewDashboardDto newDashboard,
        int? dashboardId,
        CancellationToken cancellationToken = default);

    Task<ErrorOr<Success>> DeleteCategoryAsync(
        int id,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Deletes report plain Success here, unlike the Deleted result used by the newer service.
    /// </summary>
    Task<ErrorOr<Success>> DeleteDashboardAsync(
        int id,
        CancellationToken cancellationToken = default);

    Task<ErrorOr<ODataResult>> GetDashboardsAsync(
        ODataQueryOptions<Dashboard> options,
        CancellationToken cancellationToken = default);
}
