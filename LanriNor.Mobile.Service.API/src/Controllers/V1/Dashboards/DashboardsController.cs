/*
 * Serves the legacy version 1 dashboard list. The single Get action passes the OData query options
 * straight to GetDashboardsAsync on IDashboardServiceV1, so the options are applied inside the
 * service rather than to a DbContext set here. The service result goes through HandleResult.
 */
using Asp.Versioning;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.OData.Query;
using Microsoft.EntityFrameworkCore;
using Swashbuckle.AspNetCore.Annotations;
using LanriNor.Mobile.Service.Application.Dtos.OData;
using LanriNor.Mobile.Service.Application.Repositories;
using LanriNor.Mobile.Service.Application.Services;
using LanriNor.Mobile.Service.Infrastructure.Persistence;

namespace LanriNor.Mobile.Service.API.Controllers.V1.Dashboards;

/// <summary>
/// Deprecated version 1.0, grouped with the legacy API and flagged Obsolete for any direct use.
/// </summary>
[ApiVersion(1.0, Deprecated = true)]
[ApiExplorerSettings(GroupName = "LanriNor Mobile Legacy API")]
[Obsolete("This is a legacy API that will never be improved. Use the newer API version instead.")]
public sealed class DashboardsController : ApiControllerBase
{
    /// <summary>
    /// Get dashboards.
    /// </summary>
    [HttpGet]
    [Obsolete("This is a legacy API that will never be improved. Use the newer API version instead.")]
    public async Task<ActionResult<ODataResult>> Get(ODataQueryOptions<LanriNor.Mobile.Shared.Domain.Entities.Web.DashboardVer1.Dashboard> options, [FromServices] IDashboardServiceV1 dashboardService, CancellationToken cancellationToken = default)
        => HandleResult(await dashboardService.GetDashboardsAsync(options, cancellationToken));
}
