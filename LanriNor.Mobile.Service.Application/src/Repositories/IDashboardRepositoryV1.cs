using ErrorOr;
using Microsoft.AspNetCore.OData.Query;
using LanriNor.Mobile.Shared.Domain.Dtos.Dashboard.V1;
using LanriNor.Mobile.Service.Application.Dtos.OData;
using LanriNor.Mobile.Shared.Domain.Entities.Web.DashboardVer1;

namespace LanriNor.Mobile.Service.Application.Repositories
{
    /// <summary>
    /// Defines methods for managing dashboard categories in the system asynchronously.
    /// </summary>
    /// <remarks>Implementations of this interface should handle all persistence and retrieval operations for
    /// dashboard categories, including creation, update, deletion, and retrieval of categories and dashboards.</remarks>
    [Obsolete("This repository is deprecated and will be removed in future versions.")]
    public interface IDashboardRepositoryV1
    {
        /// <summary>
        /// Retrieves all dashboard categories asynchronously.
        /// </summary>
        /// <param name="cancellationToken">A cancellation token that can be used to cancel the operation.</param>
        Task<ErrorOr<IEnumerable<DashboardCategoryDto>>> GetCategoriesAsync(CancellationToken cancellationToken = default);

        /// <summary>
        /// Creates a new dashboard category asynchronously or updates an existing one if the specified identifier is
        /// provided.
        /// </summary>
        /// <remarks>Use this method to add new dashboard categories or modify existing ones. If the
        /// specified identifier does not match an existing record, a new category is created. Otherwise, the existing
        /// category is updated.</remarks>
        /// <param name="userName">The user name of the current user.</param>
        /// <param name="dashboardCategory">The details of the dashboard category to create or update. This parameter cannot be null.</param>
        /// <param name="id">The identifier of the dashboard category to update. If null, a new dashboard category is created.</param>
        /// <param name="cancellationToken">A cancellation token that can be used to cancel the asynchronous operation.</param>
        /// <returns>The identifier of the created or updated dashboard category if successful, otherwise errors.</returns>
        Task<ErrorOr<int>> CreateOrUpdateCategoryAsync(string userName, NewDashboardCategoryDto dashboardCategory, int? id, CancellationToken cancellationToken = default);

        /// <summary>
        /// Creates a new dashboard or updates an existing one within the specified category.
        /// </summary>
        /// <param name="userName">The user name of the current user.</param>
        /// <param name="categoryId">The unique identifier of the category where the dashboard will be created or updated.</param>
        /// <param name="newDashboard">An object containing the properties and configuration for the dashboard to be created or updated. Cannot be null.</param>
        /// <param name="dashboardId">The unique identifier of the existing dashboard to update. If null, a new dashboard will be created.</param>
        /// <param name="cancellationToken">A cancellation token that can be used to cancel the operation.</param>
        /// <returns>A task that represents the asynchronous operation. The task result contains the unique identifier of the
        /// created or updated dashboard.</returns>
        Task<ErrorOr<int>> CreateOrUpdateDashboardAsync(string userName, int categoryId, NewDashboardDto newDashboard, int? dashboardId, CancellationToken cancellationToken = default);

        /// <summary>
        /// Deletes a category with the given ID.
        /// </summary>
        /// <param name="id">The ID of the category.</param>
        /// <param name="cancellationToken">A cancellation token that can be used to cancel the operation.</param>
        Task<ErrorOr<Success>> DeleteCategoryAsync(int id, CancellationToken cancellationToken = default);

        /// <summary>
        /// Deletes a dashboard with the given ID.
        /// </summary>
        /// <param name="id">The ID of the dashboard.</param>
        /// <param name="cancellationToken">A cancellation token that can be used to cancel the operation.</param>
        Task<ErrorOr<Success>> DeleteDashboardAsync(int id, CancellationToken cancellationToken = default);

        /// <summary>
        /// Only synchronous, OData-driven read in this otherwise asynchronous contract; the
        /// dashboard list is queried with filtering and paging, and it returns a result flag for
        /// further pages rather than an error result, so failures surface differently from the
        /// category and dashboard write methods above. Because the whole interface is marked
        /// obsolete, every use compiles with a warning.
        /// </summary>
        ODataResult GetDashboards(ODataQueryOptions<Dashboard> options);
    }
}
