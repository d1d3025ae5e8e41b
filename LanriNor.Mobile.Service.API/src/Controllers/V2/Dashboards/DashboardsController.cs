/*
 * Exposes version 2 endpoints that create, update and delete dashboards. Each forwards to
 * IDashboardServiceV2 and turns the ErrorOr result into a response with HandleResult. The caller's
 * identity name is passed on create and update. The documented 204 appears when the service
 * returns ErrorOr's Created, Updated or Deleted marker.
 */
using Asp.Versioning;
using ErrorOr;
using Microsoft.AspNetCore.Mvc;
using LanriNor.Mobile.Service.Application.Services;
using LanriNor.Mobile.Shared.Domain.Dtos.Dashboard.V2;
using LanriNor.Mobile.Shared.Domain.Models.DashboardV2;

namespace LanriNor.Mobile.Service.API.Controllers.V2.Dashboards;

[ApiVersion("2")]
public sealed class DashboardsController : ApiControllerBase
{
    [ProducesResponseType(StatusCodes.Status204NoContent)]
    [HttpPost("{defaultRight}")]
    public async Task<IActionResult> Create([FromRoute] DashboardRights defaultRight, [FromBody] DashboardDto dashboard, [FromServices] IDashboardServiceV2 dashboardService, CancellationToken cancellationToken = default)
    {
        // defaultRight comes from the path segment after the controller name and must bind to a
        // DashboardRights value. Name is assumed non-null.
        var result = await dashboardService.CreateDashboardAsync(defaultRight, User.Identity!.Name!, dashboard, cancellationToken);

        return HandleResult(result);
    }

    [ProducesResponseType(StatusCodes.Status204NoContent)]
    [HttpPut]
    public async Task<IActionResult> Update([FromBody] DashboardDto dashboard, [FromServices] IDashboardServiceV2 dashboardService, CancellationToken cancellationToken = default)
    {
        var result = await dashboardService.UpdateDashboardAsync(User.Identity!.Name!, dashboard, cancellationToken);

        return HandleResult(result);
    }

    [ProducesResponseType(StatusCodes.Status204NoContent)]
    [HttpDelete("{id}")]
    public async Task<ActionResult> Delete([FromRoute] int id, [FromServices] IDashboardServiceV2 dashboardService, CancellationToken cancellationToken = default)
    {
        var result = await dashboardService.DeleteDashboardAsync(id, cancellationToken);

        return HandleResult(result);
    }
}
