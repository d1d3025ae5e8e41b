using ErrorOr;
using LanriNor.Mobile.Service.Application.Http.GridExtension;

namespace LanriNor.Mobile.Service.Application.Services;

/// <summary>
/// Service for retrieving grid extension configurations and data.
/// </summary>
public interface IGridExtensionService
{
    /// <summary>
    /// Gets the grid extension configuration for a given grid ID with culture-specific labels.
    /// </summary>
    /// <param name="gridId">The grid identifier.</param>
    /// <param name="cultureName">The culture name for label localization.</param>
    /// <returns>The extension configuration or an error.</returns>
    ErrorOr<GridExtensionEntryDto> GetGridExtensionConfig(string gridId, string cultureName);

    /// <summary>
    /// Gets extension data joined with transaction data from the REST API.
    /// </summary>
    /// <param name="gridId">The grid identifier.</param>
    /// <param name="foreignKeyValues">The foreign key values to query.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>The extension data rows or an error.</returns>
    Task<ErrorOr<IReadOnlyList<GridExtensionDataRowDto>>> GetExtensionDataAsync(string gridId, IReadOnlyList<int> foreignKeyValues, CancellationToken cancellationToken = default);
}
