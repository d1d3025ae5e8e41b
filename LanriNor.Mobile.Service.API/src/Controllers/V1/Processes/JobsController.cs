/*
 * Reads, updates and deletes jobs, moves a job to its next step and reads job steps, each action
 * guarded by a WtRight value. Job covers reads and stepping, Job_Add covers updates and Job_Delete
 * covers deletion. List queries pass OData options to the service, single reads go through
 * QuerySingle, and the other results pass to HandleResult.
 */
using ErrorOr;

using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.OData.Query;

using LanriNor.Mobile.Service.API.Features;
using LanriNor.Mobile.Service.Application.Dtos;
using LanriNor.Mobile.Service.Application.Dtos.OData;
using LanriNor.Mobile.Service.Application.Http;
using LanriNor.Mobile.Service.Application.Services;
using LanriNor.Mobile.Shared.Domain.Dtos.Process;
using LanriNor.Mobile.Shared.Domain.Entities.Data;
using LanriNor.Mobile.Shared.Domain.Models;

namespace LanriNor.Mobile.Service.API.Controllers.V1.Processes;

public sealed class JobsController : ApiControllerBase
{
  [RightsAuthorize(WtRight.Job)]
  [HttpGet]
  public async Task<ActionResult<ODataResult>> Get(ODataQueryOptions<Job> options, [FromQuery] JobsRequest request, [FromServices] IProcessService service)
  {
    // RCState, NCFolderNrs and LocationId from the query string are wrapped in a JobDto and sent
    // along with the OData options, so the filter and the query reach the service in one call.
    ErrorOr<ODataResult> result = await service.GetJobsAsync(options, new JobDto(request.RCState, request.NCFolderNrs, request.LocationId));

    return HandleResult(result);
  }

  [RightsAuthorize(WtRight.Job)]
  [HttpGet("{id}")]
  [EnableQuery]
  [ProducesResponseType(typeof(Job), 200)]
  public IActionResult GetById(int id, ODataQueryOptions<Job> options, [FromServices] IProcessService service)
  {
    return options.QuerySingle(service.GetJob(id));
  }

  [RightsAuthorize(WtRight.Job_Add)]
  [HttpPut("{id}")]
  public async Task<IActionResult> Update(int id, [FromBody] JobUpdateRequest request, [FromServices] IProcessService service, CancellationToken cancellationToken = default)
  {
    // The caller's identity name is passed as the acting user. The null-forgiving operator only
    // silences the warning, so a null Identity throws NullReferenceException, while a null Name is
    // passed on as is.
    ErrorOr<Success> result = await service.UpdateJobAsync(id, request, HttpContext.User.Identity!.Name, cancellationToken);

    return HandleResult(result);
  }

  [RightsAuthorize(WtRight.Job_Delete)]
  [HttpDelete("{id}")]
  public async Task<IActionResult> Delete(int id, [FromServices] IProcessService service, CancellationToken cancellationToken = default)
  {
    ErrorOr<Deleted> result = await service.DeleteJobAsync(id, cancellationToken);

    return HandleResult(result);
  }

  [RightsAuthorize(WtRight.Job)]
  [HttpPut("{id}/Steps/NextStep")]
  public async Task<IActionResult> GotoNextStep(int id, [FromQuery] int currentStep, [FromServices] IProcessService service, CancellationToken cancellationToken = default)
  {
    // currentStep comes from the query string and the job id from the route. The int the service
    // returns is sent back through HandleResult.
    ErrorOr<int> result = await service.GotoNextStepAsync(id, currentStep, HttpContext.User.Identity!.Name, cancellationToken);

    return HandleResult(result);
  }

  /// <summary>
  /// The literal Steps segment takes precedence over the {id} parameter in attribute routing, so
  /// Steps and Steps/{id} do not fall into GetById.
  /// </summary>
  [RightsAuthorize(WtRight.Job)]
  [HttpGet("Steps")]
  public async Task<ActionResult<ODataResult>> GetJobSteps(ODataQueryOptions<JobStep> options, [FromServices] IProcessService service)
  {
    ErrorOr<ODataResult> result = await service.GetJobStepsAsync(options);

    return HandleResult(result);
  }

  [RightsAuthorize(WtRight.Job)]
  [HttpGet("Steps/{id}")]
  [EnableQuery]
  public IActionResult GetJobStep(int id, ODataQueryOptions<JobStep> options, [FromServices] IProcessService service)
  {
    return options.QuerySingle(service.GetJobStep(id));
  }
}
