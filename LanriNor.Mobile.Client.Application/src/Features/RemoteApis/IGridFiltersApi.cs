/*
 * Declares reads of stored filter entities through OData and of the filter mapping for one grid,
 * both as ErrorOr results.
 */
using ErrorOr;
using LanriNor.Mobile.Client.Application.Http.GridFilters;
using LanriNor.Mobile.Client.Application.Http.OData;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Client.Application.Features.RemoteApis;

public interface IGridFiltersApi
{
    /// <summary>
    /// Liefert per OData gefilterte LanriNor-Filter (Entity <see cref="Filter"/>).
    /// </summary>
    Task<ErrorOr<ODataResponse<Filter>>> GetLanriNorFiltersAsync(
        ODataRequest? request = null,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// The mapping is nullable inside a successful result, so callers must handle a missing mapping
    /// as well as errors.
    /// </summary>
    Task<ErrorOr<GridFilterMappingDto?>> GetGridFiltersMappingsAsync(string gridId, CancellationToken cancellationToken = default);
}
