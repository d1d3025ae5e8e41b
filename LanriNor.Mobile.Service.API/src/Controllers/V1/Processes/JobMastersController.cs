/*
 * Serves job masters, with both routes requiring WtRight.Job. The collection comes from the
 * service's async OData query, wrapped by HandleResult. A single entry by id is shaped by
 * QuerySingle over what GetJobMaster returns.
 */
using ErrorOr;

using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.OData.Query;

using LanriNor.Mobile.Service.API.Features;
using LanriNor.Mobile.Service.Application.Dtos.OData;
using LanriNor.Mobile.Service.Application.Services;
using LanriNor.Mobile.Shared.Domain.Entities.Data;
using LanriNor.Mobile.Shared.Domain.Models;

namespace LanriNor.Mobile.Service.API.Controllers.V1.Processes;

public sealed class JobMastersController : ApiControllerBase
{
  [RightsAuthorize(WtRight.Job)]
  [HttpGet]
  public async Task<ActionResult<ODataResult>> Get(ODataQueryOptions<JobMaster> options, [FromServices] IProcessService service)
  {
    ErrorOr<ODataResult> result = await service.GetJobMastersAsync(options);

    return HandleResult(result);
  }

  [RightsAuthorize(WtRight.Job)]
  [HttpGet("{id}")]
  [EnableQuery]
  [ProducesResponseType(typeof(JobMaster), 200)]
  public IActionResult GetById(int id, ODataQueryOptions<JobMaster> options, [FromServices] IProcessService service)
  {
    // EnableQuery together with QuerySingle applies the request's OData options to the single job
    // master looked up by id.
    return options.QuerySingle(service.GetJobMaster(id));
  }
}
