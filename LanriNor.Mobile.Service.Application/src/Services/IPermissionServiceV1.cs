using LanriNor.Mobile.Service.Domain.Models.Permissions;

namespace LanriNor.Mobile.Service.Application.Services;

/// <summary>
/// Manages role permissions for <see cref="IPermissionTarget"/>s and <see cref="Right"/>.
/// </summary>
[Obsolete("Old F# permission model")]
public interface IPermissionServiceV1
{
    /// <summary>
    /// Gets the permissions.
    /// </summary>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>A task that represents the asynchronous operation. The task result contains a collection of <see cref="Permission"/>.</returns>
    Task<ICollection<Permission>> GetPermissionsAsync(CancellationToken cancellationToken = default);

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
    /// Determines whether the users role has the required <see cref="Right"/> to the target <see cref="IPermissionTarget"/>.
    /// </summary>
    /// <param name="target">The permission target.</param>
    /// <param name="right">The required right.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>A task that represents the asynchronous operation. The task result contains <see langword="true"/> if the users role has the required right,otherwise <see langword="false"/>.</returns>
    Task<bool> HasPermissionForAsync(IPermissionTarget target, Right right, CancellationToken cancellationToken = default);
}
