/*
 * Loads one WtData object asynchronously; the result is returned directly, not wrapped in ErrorOr.
 */
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Application.Repositories;

public interface IWtDataRepository
{
    Task<WtData> GetWTDataAsync(CancellationToken cancellationToken = default);
}
