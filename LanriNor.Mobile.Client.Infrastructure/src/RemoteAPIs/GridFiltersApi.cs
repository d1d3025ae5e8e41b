/*
 * Read-only client for the GridFilters controller. It returns saved filters as an OData response,
 * with query options appended to the collection URL, and returns the filter mapping for one grid
 * from GridFilters/{gridId}. No writes are made and no cache parameter is used.
 */
namespace LanriNor.Mobile.Client.Infrastructure.RemoteAPIs;

using ErrorOr;
using LanriNor.Mobile.Client.Application.Features.RemoteApis;
using LanriNor.Mobile.Client.Application.Http.OData;
using LanriNor.Mobile.Client.Infrastructure.Extensions;
using LanriNor.Mobile.Client.Infrastructure.Http;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

/// <inheritdoc />
internal class GridFiltersApi : RemoteApiBase, IGridFiltersApi
{
    private const string FiltersControllerName = "GridFilters";

    public GridFiltersApi(IApiHttpService apiHttpService) : base(apiHttpService)
    {
    }

    /// <summary>
    /// The optional OData request is turned into query options on GridFilters.
    /// </summary>
    public async Task<ErrorOr<ODataResponse<Filter>>> GetLanriNorFiltersAsync(ODataRequest? request = null, CancellationToken cancellationToken = default)
    {
        return await ApiHttpService.GetAsync<ODataResponse<Filter>>(
            GetUrl(FiltersControllerName).AddOData(request).ToUri(),
            cancellationToken
        );
    }

    /// <summary>
    /// The mapping DTO is written with its namespace-qualified name because that namespace is not
    /// imported here.
    /// </summary>
    public async Task<ErrorOr<Application.Http.GridFilters.GridFilterMappingDto>> GetGridFiltersMappingsAsync(string gridId, CancellationToken cancellationToken = default)
    {
        return await ApiHttpService.GetAsync<Application.Http.GridFilters.GridFilterMappingDto>(
            GetUrl(FiltersControllerName).AppendPathSegments(gridId).ToUri(),
            cancellationToken
        );
    }
}
