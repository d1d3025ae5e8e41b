/*
 * Defines data access for version-two dashboards and their categories. Records are read by unique
 * Guid, or as the full category list. Creates and updates take the acting user name together with
 * the DTO. Deletes are keyed by an integer id. Each member is asynchronous, takes an optional
 * cancellation token, and returns ErrorOr instead of a bare value.
 */
using ErrorOr;
using LanriNor.Mobile.Shared.Domain.Dtos.Dashboard.V2;

namespace LanriNor.Mobile.Service.Application.Repositories;

public interface IDashboardRepositoryV2
{
    Task<ErrorOr<IEnumerable<DashboardCategoryDto>>> GetCategoriesAsync(CancellationToken cancellationToken = default);

    Task<ErrorOr<DashboardCategoryDto>> GetCategoryByUniqueIdAsync(Guid uniqueId, CancellationToken cancellationToken = default);

    Task<ErrorOr<DashboardDto>> GetDashboardByUniqueIdAsync(Guid uniqueId, CancellationToken cancellationToken = default);

    Task<ErrorOr<Created>> CreateCategoryAsync(string userName, DashboardCategoryDto dashboardCategory, CancellationToken cancellationToken = default);

    Task<ErrorOr<Updated>> UpdateCategoryAsync(string userName, DashboardCategoryDto dashboardCategory, CancellationToken cancellationToken = default);

    Task<ErrorOr<Created>> CreateDashboardAsync(string userName, DashboardDto dashboard, CancellationToken cancellationToken = default);

    Task<ErrorOr<Updated>> UpdateDashboardAsync(string userName, DashboardDto dashboard, CancellationToken cancellationToken = default);

    /// <summary>
    /// Deletes take an int id while lookups take a Guid, so a caller that wants to remove a fetched
    /// record needs the DTO's integer key, not its unique id.
    /// </summary>
    Task<ErrorOr<Deleted>> DeleteCategoryAsync(int id, CancellationToken cancellationToken = default);
    
    Task<ErrorOr<Deleted>> DeleteDashboardAsync(int id, CancellationToken cancellationToken = default);
}
