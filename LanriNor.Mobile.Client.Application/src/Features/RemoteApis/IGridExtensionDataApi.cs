/*
 * Declares reads of per-grid extension settings and of extra data rows for a list of foreign key
 * values.
 */
using ErrorOr;
using LanriNor.Mobile.Client.Application.Http.GridExtension;

namespace LanriNor.Mobile.Client.Application.Features.RemoteApis;

public interface IGridExtensionDataApi
{
    /// <summary>
    /// The value inside ErrorOr is nullable, so a call can succeed with no entry; the culture name
    /// is passed along with the grid id.
    /// </summary>
    Task<ErrorOr<GridExtensionEntryDto?>> GetGridExtensionConfigAsync(
        string gridId,
        string cultureName,
        CancellationToken cancellationToken = default);

    Task<ErrorOr<IReadOnlyList<GridExtensionDataRowDto>>> GetExtensionDataAsync(
        string gridId,
        IReadOnlyList<int> foreignKeyValues,
        CancellationToken cancellationToken = default);
}
