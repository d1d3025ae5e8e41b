/*
 * Serves grid filter data. The GET without a grid id applies the caller's OData query options to
 * the filter set from IGridFiltersService. The GET with a grid id returns that grid's filter
 * mappings through HandleResult.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.OData.Query;
using LanriNor.Mobile.Service.Application.Dtos.OData;
using LanriNor.Mobile.Shared.Domain.Entities.Data;
using LanriNor.Mobile.Service.Application.Http.GridFilters;
using LanriNor.Mobile.Service.Application.Services;

namespace LanriNor.Mobile.Service.API.Controllers.V1;

public sealed class GridFiltersController : ApiControllerBase
{
	[HttpGet]
	public ODataResult GetLanriNorFiltersAsync(
		ODataQueryOptions<Filter> options,
		[FromServices] IGridFiltersService gridFiltersService
	)
	{
		// Query applies the request's OData options to the service's filters, so the client shapes
		// the returned set.
		return options.Query(gridFiltersService.GetFilters());
	}

	[HttpGet("{gridId}")]
	[ProducesResponseType(typeof(GridFilterMappingDto), StatusCodes.Status200OK)]
	[ProducesResponseType(StatusCodes.Status404NotFound)]
	public ActionResult<GridFilterMappingDto> GetGridFiltersMappings(
		string gridId,
		[FromServices] IGridFiltersMappingService gridFiltersMappingService
	)
	{
		var result = gridFiltersMappingService.GetMappingsByGridId(gridId);
		return HandleResult(result);
	}
}
