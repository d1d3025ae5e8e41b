using ErrorOr;
using LanriNor.Mobile.Service.Application.Http.GridFilters;

namespace LanriNor.Mobile.Service.Application.Services;

/// <summary>
/// Service for retrieving grid filter mappings.
/// </summary>
public interface IGridFiltersMappingService
{
    /// <summary>
    /// Gets all customer filter mappings for a given grid.
    /// </summary>
    /// <param name="gridId">The grid identifier.</param>
    /// <returns>The filter mappings, or a validation error if no mappings found.</returns>
    ErrorOr<GridFilterMappingDto> GetMappingsByGridId(string gridId);
}
