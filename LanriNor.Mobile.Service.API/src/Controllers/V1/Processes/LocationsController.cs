/*
 * Manages locations, their types and places, and a per-location image. Reads require
 * WtRight.Location, except the image download, and writes require WtRight.Location_Edit. Create
 * and update copy LocationRequest fields into a LocationDto for IProcessService, list reads run
 * OData options through the service, and single type and place reads apply QuerySingle. Most
 * results go through HandleResult, while the image download builds its own response from the
 * ErrorOr<byte[]>.
 */
using ErrorOr;

using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.OData.Query;

using LanriNor.Mobile.Service.API.Features;
using LanriNor.Mobile.Service.Application.Dtos.OData;
using LanriNor.Mobile.Service.Application.Dtos.Process;
using LanriNor.Mobile.Service.Application.Http;
using LanriNor.Mobile.Service.Application.Services;
using LanriNor.Mobile.Shared.Domain.Entities.Data;
using LanriNor.Mobile.Shared.Domain.Models;

namespace LanriNor.Mobile.Service.API.Controllers.V1.Processes;

public sealed class LocationsController : ApiControllerBase
{
  [RightsAuthorize(WtRight.Location)]
  [HttpGet]
  public async Task<ActionResult<ODataResult>> Get(ODataQueryOptions<Location> options, [FromServices] IProcessService service)
  {
    ErrorOr<ODataResult> result = await service.GetLocationsAsync(options);

    return HandleResult(result);
  }

  [RightsAuthorize(WtRight.Location)]
  [HttpGet("{id}")]
  [ProducesResponseType(typeof(Location), 200)]
  public async Task<ActionResult<Location>> GetById(int id, [FromServices] IProcessService service, CancellationToken cancellationToken = default)
  {
    // This single read awaits the service with a cancellation token and takes no OData options,
    // unlike the single type and place reads below.
    ErrorOr<Location> result = await service.GetLocationAsync(id, cancellationToken);

    return HandleResult(result);
  }

  [RightsAuthorize(WtRight.Location_Edit)]
  [HttpPost]
  public async Task<IActionResult> Create([FromBody] LocationRequest request, [FromServices] IProcessService service, CancellationToken cancellationToken = default)
  {
    // The LocationId from the body is used as given, and the service's int? result is sent back
    // through HandleResult.
    ErrorOr<int?> result = await service.CreateLocationAsync(
      new LocationDto(request.LocationId, request.UpLocationId, request.Name, request.Address, request.LocationTypeId, request.AccountNr, request.ToolCribId, request.StorageLocationId, request.ToolCartId),
      cancellationToken);

    return HandleResult(result);
  }

  [RightsAuthorize(WtRight.Location_Edit)]
  [HttpPut("{id}")]
  public async Task<IActionResult> Update(int id, [FromBody] LocationRequest request, [FromServices] IProcessService service, CancellationToken cancellationToken = default)
  {
    // The id from the route replaces request.LocationId, so any id in the body is ignored and the
    // route alone decides which location is updated.
    ErrorOr<Success> result = await service.UpdateLocationAsync(
      new LocationDto(id, request.UpLocationId, request.Name, request.Address, request.LocationTypeId, request.AccountNr, request.ToolCribId, request.StorageLocationId, request.ToolCartId),
      cancellationToken);

    return HandleResult(result);
  }

  [RightsAuthorize(WtRight.Location_Edit)]
  [HttpDelete("{id}")]
  public async Task<IActionResult> Delete(int id, [FromServices] IProcessService service, CancellationToken cancellationToken = default)
  {
    ErrorOr<Deleted> result = await service.DeleteLocationAsync(id, cancellationToken);

    return HandleResult(result);
  }

  /// <summary>
  /// This route carries no RightsAuthorize attribute.
  /// </summary>
  [HttpGet("{id}/Image")]
  public async Task<IActionResult> GetLocationImage(int id, [FromServices] IProcessService service, CancellationToken cancellationToken = default)
  {
    ErrorOr<byte[]> result = await service.GetLocationImageAsync(id, cancellationToken);
    // Any error becomes a 500 carrying the first error's description, whatever the error type,
    // without going through HandleResult.
    if (result.IsError)
    {
      return StatusCode(500, result.FirstError.Description);
    }
    else if (result.Value is null || result.Value.Length == 0)
    {
      // A null or zero-length image is reported as 404 instead of being returned as an empty file.
      return NotFound();
    }

    return File(result.Value, "image/*");
  }

  [RightsAuthorize(WtRight.Location_Edit)]
  [HttpPut("{id}/Image")]
  public async Task<IActionResult> UpdateLocationImage(int id, [FromBody] byte[] data, [FromServices] IProcessService service, CancellationToken cancellationToken = default)
  {
    // The body binds to byte[], which the JSON input formatter reads from a base64-encoded string.
    ErrorOr<Success> result = await service.UpdateLocationImageAsync(id, data, cancellationToken);

    return HandleResult(result);
  }

  /// <summary>
  /// The literal Types and Places segments outrank the {id} parameter in attribute routing, so
  /// these GETs never reach GetById.
  /// </summary>
  [RightsAuthorize(WtRight.Location)]
  [HttpGet("Types")]
  public async Task<ActionResult<ODataResult>> GetLocationTypes(ODataQueryOptions<LocationType> options, [FromServices] IProcessService service)
  {
    ErrorOr<ODataResult> result = await service.GetLocationTypesAsync(options);

    return HandleResult(result);
  }

  [RightsAuthorize(WtRight.Location)]
  [HttpGet("Types/{id}")]
  [EnableQuery]
  [ProducesResponseType(typeof(LocationType), 200)]
  public IActionResult GetLocationType(int id, ODataQueryOptions<LocationType> options, [FromServices] IProcessService service)
  {
    // EnableQuery together with QuerySingle applies the request's OData options to the single
    // location type found by id.
    return options.QuerySingle(service.GetLocationType(id));
  }

  [RightsAuthorize(WtRight.Location)]
  [HttpGet("Places")]
  public async Task<ActionResult<ODataResult>> GetLocationPlaces(ODataQueryOptions<LocationPlace> options, [FromServices] IProcessService service)
  {
    ErrorOr<ODataResult> result = await service.GetLocationPlacesAsync(options);

    return HandleResult(result);
  }

  [RightsAuthorize(WtRight.Location)]
  [HttpGet("Places/{id}")]
  [EnableQuery]
  [ProducesResponseType(typeof(LocationPlace), 200)]
  public IActionResult GetLocationPlaceById(int id, ODataQueryOptions<LocationPlace> options, [FromServices] IProcessService service)
  {
    // The same QuerySingle pattern shapes the single location place found by id.
    return options.QuerySingle(service.GetLocationPlace(id));
  }
}
