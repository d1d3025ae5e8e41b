/*
 * Exposes version 2 dashboard category endpoints. Each action gets IDashboardServiceV2 injected
 * per action and returns the service's ErrorOr result through HandleResult. Create and Update pass
 * the caller's identity name to the service along with the body, while Delete passes only the
 * route id.
 */
using Asp.Versioning;
using ErrorOr;
using Microsoft.AspNetCore.Mvc;
using LanriNor.Mobile.Service.Application.Services;
using LanriNor.Mobile.Shared.Domain.Dtos.Dashboard.V2;
using LanriNor.Mobile.Shared.Domain.Models.DashboardV2;

namespace LanriNor.Mobile.Service.API.Controllers.V2.Dashboards;

/// <summary>
/// The route template and Authorize come from ApiControllerBase, with the controller token filled
/// from the class name.
/// </summary>
[ApiVersion("2")]
public sealed class CategoriesController : ApiControllerBase
{
    [ProducesResponseType(typeof(IEnumerable<DashboardCategoryDto>), StatusCodes.Status200OK)]
    [HttpGet]
    public async Task<ActionResult<IEnumerable<DashboardCategoryDto>>> Get([FromServices] IDashboardServiceV2 dashboardService, CancellationToken cancellationToken = default)
    {
        var result = await dashboardService.GetCategoriesAsync(cancellationToken);

        // A list of categories is returned with 200, even when it is empty.
        return HandleResult(result);
    }

    [ProducesResponseType(StatusCodes.Status204NoContent)]
    [HttpPost("{defaultRight}")]
    public async Task<ActionResult> Create([FromRoute] DashboardRights defaultRight, [FromBody] DashboardCategoryDto dashboardCategory, [FromServices] IDashboardServiceV2 dashboardService, CancellationToken cancellationToken = default)
    {
        // Name is asserted non-null with !, so this relies on the inherited authorization having
        // set a named identity. defaultRight is bound from the path and must parse as a
        // DashboardRights value.
        var result = await dashboardService.CreateCategoryAsync(defaultRight, User.Identity!.Name!, dashboardCategory, cancellationToken);

        return HandleResult(result);
    }

    [ProducesResponseType(StatusCodes.Status204NoContent)]
    [HttpPut]
    public async Task<ActionResult> Update([FromBody] DashboardCategoryDto dashboardCategory, [FromServices] IDashboardServiceV2 dashboardService, CancellationToken cancellationToken = default)
    {
        var result = await dashboardService.UpdateCategoryAsync(User.Identity!.Name!, dashboardCategory, cancellationToken);

        return HandleResult(result);
    }

    [ProducesResponseType(StatusCodes.Status204NoContent)]
    [HttpDelete("{id}")]
    public async Task<ActionResult> Delete([FromRoute] int id, [FromServices] IDashboardServiceV2 dashboardService, CancellationToken cancellationToken = default)
    {
        var result = await dashboardService.DeleteCategoryAsync(id, cancellationToken);

        return HandleResult(result);
    }
}
