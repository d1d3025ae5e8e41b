/*
 * Declares reading all permission DTOs, creating or updating one permission per call, and a
 * synchronous InvalidateCache with no result.
 */
using ErrorOr;
using LanriNor.Mobile.Shared.Domain.Dtos.Dashboard.V2;

namespace LanriNor.Mobile.Client.Application.Features.RemoteApis;

public interface IPermissionV2Api
{
    void InvalidateCache();

    Task<ErrorOr<IEnumerable<PermissionDto>>> GetAsync(CancellationToken cancellationToken = default);

    Task<ErrorOr<Success>> CreateOrUpdateAsync(PermissionDto permission,
        CancellationToken cancellationToken = default);
}
