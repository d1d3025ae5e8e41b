/*
 * Serves grid extension data over HTTP while keeping it out of the generated API description. A
 * GET returns one grid's extension configuration, optionally for a given culture. A POST returns
 * extension rows for a list of integer foreign keys. Each action gets its service from dependency
 * injection and passes the service result to HandleResult to build the response.
 */
using Microsoft.AspNetCore.Mvc;

using LanriNor.Mobile.Service.Application.Http.GridExtension;
using LanriNor.Mobile.Service.Application.Services;

namespace LanriNor.Mobile.Service.API.Controllers.V1;

[ApiExplorerSettings(IgnoreApi = true)]
public sealed class GridExtensionDataController : ApiControllerBase
{
	[HttpGet("{gridId}")]
	[ProducesResponseType(typeof(GridExtensionEntryDto), StatusCodes.Status200OK)]
	[ProducesResponseType(StatusCodes.Status404NotFound)]
	public async Task<ActionResult<GridExtensionEntryDto>> GetGridExtensionConfig(
		string gridId,
		[FromQuery] string? cultureName,
		[FromServices] IGridExtensionService gridExtensionService
	)
	{
		var result = gridExtensionService.GetGridExtensionConfig(gridId, cultureName);
		return HandleResult(result);
	}

	[HttpPost("{gridId}")]
	[ProducesResponseType(typeof(IReadOnlyList<GridExtensionDataRowDto>), StatusCodes.Status200OK)]
	[ProducesResponseType(StatusCodes.Status404NotFound)]
	public async Task<ActionResult<IReadOnlyList<GridExtensionDataRowDto>>> GetExtensionData(
		string gridId,
		[FromBody] IReadOnlyList<Int32> foreignKeyValues,
		[FromServices] IGridExtensionService gridExtensionService,
		CancellationToken cancellationToken = default
	)
	{
		// The request's cancellation token is passed on so the lookup can stop if the client
		// aborts.
		var result = await gridExtensionService.GetExtensionDataAsync(gridId, foreignKeyValues, cancellationToken);
		return HandleResult(result);
	}
}
