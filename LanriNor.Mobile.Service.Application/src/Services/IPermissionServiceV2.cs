using ErrorOr;
using LanriNor.Mobile.Shared.Domain.Dtos.Dashboard.V2;
using LanriNor.Mobile.Shared.Domain.Models.DashboardV2;

namespace LanriNor.Mobile.Service.Application.Services;

/// <summary>
/// Manages role permissions for <see cref="DashboardTypes"/> and <see cref="DashboardRights"/>.
/// </summary>
public interface IPermissionServiceV2
{
    /// <summary>
    /// Retrieves list of user permissions from the cache.
    /// </summary>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>A task.</returns>
    Task<ErrorOr<IEnumerable<PermissionDto>>> GetAsync(CancellationToken cancellationToken = default);

    /// <summary>
    /// Checks if an existing permission during insert.
    /// </summary>
    /// <param name="id">The permission identifier.</param>
    /// <param name="userRoleId">The user role identifier.</param>
    /// <param name="dashboardType">The dashboard identifier.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>A task.</returns>
    Task<ErrorOr<Success>> IsPermissionExistAsync(int id, int userRoleId, DashboardTypes dashboardType, CancellationToken cancellationToken = default);

    /// <summary>
    /// Creates or update a permission.
    /// </summary>
    /// <param name="permission">The permission to update.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>A task.</returns>
    Task<ErrorOr<Success>> CreateOrUpdateAsync(PermissionDto permission, CancellationToken cancellationToken = default);

    /// <summary>
    /// Create or update a list of permissions.
    /// </summary>
    /// <param name="permissions">A collection of user roles.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>A task.</returns>
    Task<ErrorOr<Success>> CreateOrUpdateBatchAsync(IEnumerable<PermissionDto> permissions, CancellationToken cancellationToken = default);

    /// <summary>
    /// Expires the state of permission cache.
    /// </summary>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>A task that represents the asynchronous operation.</returns>
    Task ExpirePermissionsCacheAsync(CancellationToken cancellationToken = default);

    /// <summary>
    /// Determines whether the users role level is admin.
    /// </summary>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>A task that represents the asynchronous operation. The task result contains <see langword="true"/> if the users role lever is admin, otherwise <see langword="false"/>.</returns>
    Task<bool> IsAdminAsync(CancellationToken cancellationToken = default);

    /// <summary>
    /// Determines whether the users role has the required <see cref="DashboardRights"/> to the target <see cref="DashboardTypes"/>.
    /// </summary>
    /// <param name="id">The target id.</param>
    /// <param name="type">The permission target.</param>
    /// <param name="right">The required right.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>
    /// A task that represents the asynchronous operation.
    /// The task result contains <see langword="true" /> if the users role has the required right, otherwise <see langword="false" />.
    /// </returns>
    Task<bool> HasPermissionForAsync(int id, DashboardTypes type, DashboardRights right, CancellationToken cancellationToken = default);

    /// <summary>
    /// Gets all user role identifiers that already have permission for the specified dashboard type.
    /// </summary>
    /// <param name="id">The target id.</param>
    /// <param name="userRoleIds">The user role identifiers to check.</param>
    /// <param name="dashboardType">The required dashboard type.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>A task that represents the asynchronous operation.</returns>
    Task<ErrorOr<IEnumerable<int>>> GetExistingUserRoleIdsWhichHasPermissionAsync(int id, IEnumerable<int> userRoleIds, DashboardTypes dashboardType, CancellationToken cancellationToken = default);
}
