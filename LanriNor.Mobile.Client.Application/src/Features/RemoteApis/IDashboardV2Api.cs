/*
 * Declares management of dashboards and their categories: listing categories, and creating,
 * updating and deleting both dashboards and categories. Create and update return an int inside
 * ErrorOr, while deletes return Success.
 */
using ErrorOr;
using LanriNor.Mobile.Shared.Domain.Dtos.Dashboard.V2;
using LanriNor.Mobile.Shared.Domain.Models.DashboardV2;

namespace LanriNor.Mobile.Client.Application.Features.RemoteApis;

public interface IDashboardV2Api
{
    Task<ErrorOr<IEnumerable<DashboardCategoryDto>>> GetCategoriesAsync(CancellationToken cancellationToken = default);

    /// <summary>
    /// Creation takes a DashboardRights value in addition to the DTO, while updates take only the
    /// DTO.
    /// </summary>
    Task<ErrorOr<int>> CreateDashboardCategoryAsync(DashboardRights defaultRight, DashboardCategoryDto request, CancellationToken cancellationToken = default);

    Task<ErrorOr<int>> UpdateDashboardCategoryAsync(DashboardCategoryDto request, CancellationToken cancellationToken = default);

    Task<ErrorOr<Success>> DeleteDashboardCategoryAsync(int id, CancellationToken cancellationToken = default);

    Task<ErrorOr<int>> CreateDashboardAsync(DashboardRights defaultRight, DashboardDto request, CancellationToken cancellationToken = default);

    Task<ErrorOr<int>> UpdateDashboardAsync(DashboardDto request, CancellationToken cancellationToken = default);

    Task<ErrorOr<Success>> DeleteDashboardAsync(int id, CancellationToken cancellationToken = default);
}
