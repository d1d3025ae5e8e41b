/*
 * Manages dashboard permissions. It can list all of them as DTOs, check whether one exists, create
 * or update one or many on behalf of a user, and delete one. Each call is asynchronous and returns
 * ErrorOr.
 */
using ErrorOr;
using LanriNor.Mobile.Shared.Domain.Dtos.Dashboard.V2;
using LanriNor.Mobile.Shared.Domain.Models.DashboardV2;

namespace LanriNor.Mobile.Service.Application.Repositories;

public interface IPermissionRepository
{
    Task<ErrorOr<IEnumerable<PermissionDto>>> GetAsync(
        CancellationToken cancellationToken = default);

    /// <summary>
    /// The result holds no bool, so the answer is read from whether the ErrorOr holds errors,
    /// matched on id, user role id and dashboard type together.
    /// </summary>
    Task<ErrorOr<Success>> IsPermissionExistAsync(
        int id,
        int userRoleId,
        DashboardTypes dashboardType,
        CancellationToken cancellationToken = default);

    Task<ErrorOr<Success>> CreateOrUpdateAsync(
        string userName,
        PermissionDto permission,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Accepts any enumerable of permissions under one user name; whether a partial failure keeps
    /// earlier writes depends on the implementation.
    /// </summary>
    Task<ErrorOr<Success>> CreateOrUpdateBatchAsync(
        string userName,
        IEnumerable<PermissionDto> permissions,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Deletion is keyed by id together with a DashboardTypes value, not by id alone.
    /// </summary>
    Task<ErrorOr<Deleted>> DeleteAsync(
        int id,
        DashboardTypes type,
        CancellationToken cancellationToken = default);
}
