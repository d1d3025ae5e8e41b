/*
 * Serves job statuses through OData: as a list from the service's async query passed to
 * HandleResult, or as one status by id shaped by QuerySingle. Neither action carries a
 * RightsAuthorize attribute.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.OData.Query;

using LanriNor.Mobile.Service.API.Features;
using LanriNor.Mobile.Service.Application.Dtos.OData;
using LanriNor.Mobile.Service.Application.Services;
using LanriNor.Mobile.Shared.Domain.Entities.Data;
using LanriNor.Mobile.Shared.Domain.Models;

namespace LanriNor.Mobile.Service.API.Controllers.V1.Processes;

public sealed class JobStatusController : ApiControllerBase
{
  [HttpGet]
  public async Task<ActionResult<ODataResult>> Get(ODataQueryOptions<JobStatus> options, [FromServices] IProcessService service)
  {
    var reult = await service.GetJobStatusAsync(options);

    return HandleResult(reult);
  }

  [HttpGet("{id}")]
  [EnableQuery]
  [ProducesResponseType(typeof(JobStatus), 200)]
  public IActionResult GetById(int id, ODataQueryOptions<JobStatus> options, [FromServices] IProcessService service)
  {
    // The declared 200 response type documents JobStatus, because IActionResult itself is untyped.
    return options.QuerySingle(service.GetJobStatus(id));
  }
}
