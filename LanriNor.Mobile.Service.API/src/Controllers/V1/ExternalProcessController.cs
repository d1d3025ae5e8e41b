/*
 * API endpoints for configuring and running external processes, each passing its request to
 * IExternalProcessService and returning the outcome through HandleResult. Every endpoint except
 * IsServiceAllowed carries RightsAuthorize for WtAdmin, which challenges unauthenticated callers
 * and forbids those lacking the right.
 */
using Microsoft.AspNetCore.Mvc;
using LanriNor.Mobile.Service.API.Features;
using LanriNor.Mobile.Service.Application.Dtos.ExternalProcess;
using LanriNor.Mobile.Service.Application.Services;
using LanriNor.Mobile.Service.Infrastructure.Extensions;
using LanriNor.Mobile.Shared.Domain.Models;

namespace LanriNor.Mobile.Service.API.Controllers.V1;

/// <summary>
/// External processes run on the service's machine, so everything but IsServiceAllowed needs WtAdmin.
/// </summary>
public sealed class ExternalProcessController(IExternalProcessService externalProcessService) : ApiControllerBase
{
    /// <summary>
    /// Has no RightsAuthorize, so it answers true or false for WtAdmin instead of refusing the
    /// call.
    /// </summary>
    [HttpGet("IsServiceAllowed")]
    public ActionResult<bool> IsServiceAllowed() => Ok(HttpContext.HasAllRights(WtRight.WtAdmin));

    [RightsAuthorize(WtRight.WtAdmin)]
    [HttpGet]
    public async Task<ActionResult<List<ExternalProcessDto>>> Get(CancellationToken cancellationToken = default)
        => HandleResult(await externalProcessService.GetAsync(cancellationToken));

    [RightsAuthorize(WtRight.WtAdmin)]
    [HttpGet("{id:int}")]
    public async Task<ActionResult<ExternalProcessDto>> Get(int id, CancellationToken cancellationToken = default)
        => HandleResult(await externalProcessService.GetAsync(id, cancellationToken));

    /// <summary>
    /// Creation is bound to PUT and update to POST; the id returned by CreateAsync is wrapped as an
    /// object with an Id property.
    /// </summary>
    [RightsAuthorize(WtRight.WtAdmin)]
    [HttpPut]
    public async Task<ActionResult> Create([FromBody] CreateExternalProcessDto request, CancellationToken cancellationToken = default)
        => HandleResult((await externalProcessService.CreateAsync(request, cancellationToken)).Then(id => new { Id = id }));

    [RightsAuthorize(WtRight.WtAdmin)]
    [HttpPost]
    public async Task<ActionResult> Update([FromBody] ExternalProcessDto request, CancellationToken cancellationToken = default)
        => HandleResult(await externalProcessService.UpdateAsync(request, cancellationToken));

    /// <summary>
    /// Single delete selects by process name from the query string, whereas BatchDelete takes
    /// numeric ids from the request body.
    /// </summary>
    [RightsAuthorize(WtRight.WtAdmin)]
    [HttpDelete]
    public async Task<ActionResult> Delete([FromQuery] string processName, CancellationToken cancellationToken = default)
        => HandleResult(await externalProcessService.DeleteAsync(processName, cancellationToken));

    [RightsAuthorize(WtRight.WtAdmin)]
    [HttpDelete("BatchDelete")]
    public async Task<ActionResult> DeleteBatch([FromBody] IEnumerable<int> ids, CancellationToken cancellationToken = default)
        => HandleResult(await externalProcessService.DeleteBatchAsync(ids, cancellationToken));

    [RightsAuthorize(WtRight.WtAdmin)]
    [HttpGet("IsExist")]
    public async Task<ActionResult> IsExist([FromQuery] string processName, CancellationToken cancellationToken = default)
        => HandleResult(await externalProcessService.IsExistAsync(processName, cancellationToken));

    /// <summary>
    /// The id returned by RunAsync is wrapped the same way as in Create.
    /// </summary>
    [RightsAuthorize(WtRight.WtAdmin)]
    [HttpPost("Run")]
    public async Task<ActionResult> Run([FromBody] RunExternalProcessDto request, CancellationToken cancellationToken = default)
        => HandleResult((await externalProcessService.RunAsync(request, cancellationToken)).Then(id => new { Id = id }));

    /// <summary>
    /// Unlike Run, the request is bound from the query string because this endpoint is a GET.
    /// </summary>
    [RightsAuthorize(WtRight.WtAdmin)]
    [HttpGet("RunWithResult")]
    public async Task<ActionResult<IAsyncEnumerable<string>>> RunWithResult([FromQuery] RunExternalProcessDto request, CancellationToken cancellationToken = default)
        => HandleResult(await externalProcessService.RunWithResultAsync(request, cancellationToken));

    /// <summary>
    /// Calls the service synchronously, with the id taken from the route.
    /// </summary>
    [RightsAuthorize(WtRight.WtAdmin)]
    [HttpGet("Check/{id:int}")]
    public ActionResult Check(int id) => HandleResult(externalProcessService.Check(id));
}
