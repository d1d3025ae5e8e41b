/*
 * Exposes core endpoints under a route whose version segment uses the apiVersion constraint. Each
 * action takes IWtCoreService from the request's services and forwards its route values, OData
 * options or cancellation token to one service call. It then turns the ErrorOr result into a
 * response through HandleResult, inherited from ApiControllerBase.
 */
using ErrorOr;

using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.OData.Query;

using LanriNor.Mobile.Service.API.Features;
using LanriNor.Mobile.Service.Application.Dtos.OData;
using LanriNor.Mobile.Service.Application.Services;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.API.Controllers.V1.LanriNorCore;

[Route("/api/wt/v{version:apiVersion}")]
public sealed class WtCoreController : ApiControllerBase
{
  [HttpGet("datapath")]
  public async Task<ActionResult<ODataResult>> GetDataPaths(ODataQueryOptions<DataPath> options, [FromServices] IWtCoreService wtCoreService)
  {
    ErrorOr<ODataResult> result = await wtCoreService.GetDataPathsAsync(options);

    return HandleResult(result);
  }

  [HttpGet("laststartedlanrinor")]
  [ProducesResponseType(typeof(string), 200)]
  public IActionResult GetLastStartedLanriNor([FromServices] IWtCoreService wtCoreService)
  {
    ErrorOr<string> result = wtCoreService.GetLastStartedLanriNor();

    return HandleResult(result);
  }

  [HttpGet("presettingfiles/{lanriNorVersion}")]
  public async Task<IActionResult> GetPresettingFiles(
    string lanriNorVersion,
    [FromServices] IWtCoreService wtCoreService,
    CancellationToken cancellationToken = default)
  {
    ErrorOr<List<string>> result = await wtCoreService.GetPresettingFilesAsync(lanriNorVersion, cancellationToken);

    return HandleResult(result);
  }

  /// <summary>
  /// All three arguments come from path segments, so a value containing a slash would not match
  /// this template, and id must bind as an int.
  /// </summary>
  [HttpGet("executepresetting/{presettingParameters}/{source}/{id}")]
  public async Task<IActionResult> ExecutePresetting(
    string presettingParameters,
    string source,
    int id,
    [FromServices] IWtCoreService wtCoreService,
    CancellationToken cancellationToken = default)
  {
    ErrorOr<Success> result = await wtCoreService.ExecutePresettingAsync(presettingParameters, source, id, cancellationToken);

    return HandleResult(result);
  }
}
