/*
 * Manages version-two dashboard categories and dashboards with separate create, update and delete
 * calls. Creation takes a default DashboardRights value, and both creates and updates record the
 * acting user name. Every call returns ErrorOr with Created, Updated or Deleted.
 */
using ErrorOr;
using LanriNor.Mobile.Shared.Domain.Dtos.Dashboard.V2;
using LanriNor.Mobile.Shared.Domain.Models.DashboardV2;

namespace LanriNor.Mobile.Service.Application.Services;

public interface IDashboardServiceV2
{
    Task<ErrorOr<IEnumerable<DashboardCategoryDto>>> GetCategoriesAsync(CancellationToken cancellationToken = default);

    /// <summary>
    /// Only creation takes a default right, which updates do not change; categories and dashboards
    /// share this shape.
    /// </summary>
    Task<ErrorOr<Created>> CreateCategoryAsync(DashboardRights defaultRight, string userName, DashboardCategoryDto dashboardCategory, CancellationToken cancellationToken = default);

    Task<ErrorOr<Updated>> UpdateCategoryAsync(string userName, DashboardCategoryDto dashboardCategory, CancellationToken cancellationToken = default);

    Task<ErrorOr<Deleted>> DeleteCategoryAsync(int id, CancellationToken cancellationToken = default);

    Task<ErrorOr<Created>> CreateDashboardAsync(DashboardRights defaultRight, string userName, DashboardDto dashboard, CancellationToken cancellationToken = default);

    Task<ErrorOr<Updated>> UpdateDashboardAsync(string userName, DashboardDto dashboard, CancellationToken cancellationToken = default);

    Task<ErrorOr<Deleted>> DeleteDashboardAsync(int id, CancellationToken cancellationToken = default);
}
