/*
 * Serves sites through the injected logistics service: listing and single lookup via OData,
 * create, update and delete of a site, and adding or removing the link between a site and a role.
 * The two read routes carry no rights attribute, while every write route requires the edit-roles
 * right. Apart from the single lookup, each route passes the service's result to the shared result
 * handler instead of building the response itself.
 */
using ErrorOr;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.OData.Query;
using LanriNor.Mobile.Service.API.Features;
using LanriNor.Mobile.Service.Application.Dtos.OData;
using LanriNor.Mobile.Service.Application.Services;
using LanriNor.Mobile.Shared.Domain.Entities.Data;
using LanriNor.Mobile.Shared.Domain.Models;

namespace LanriNor.Mobile.Service.API.Controllers.V1.LanriNorCore;

public sealed class SitesController : ApiControllerBase
{
    [HttpGet]
    public async Task<ActionResult<ODataResult>> Get(
        ODataQueryOptions<Site> options,
        [FromServices] ILogisticsService logisticsService)
    {
        var dbQueryResult = await logisticsService.GetSitesAsync(options);
        return HandleResult(dbQueryResult);
    }
    
    
    [EnableQuery]
    [HttpGet("{id}")]
    [ProducesResponseType(typeof(Site), StatusCodes.Status200OK)]
    public IActionResult GetById(
        int id,
        ODataQueryOptions<Site> options,
        [FromServices] ILogisticsService logisticsService)
    {
        return options.QuerySingle(logisticsService.GetSite(id));
    }


    /// <summary>
    /// Only callers holding the edit-roles right reach creation, and the request's cancellation
    /// token flows on into the service call.
    /// </summary>
    [RightsAuthorize(WtRight.AllowEditRoles)]
    [HttpPost]
    public async Task<IActionResult> Create(
        [FromBody]Site site, 
        [FromServices] ILogisticsService logisticsService,
        CancellationToken cancellationToken = default)
    {
        var result = await logisticsService.CreateSiteAsync(site, cancellationToken);
        return HandleResult(result);
    }    
    
    [RightsAuthorize(WtRight.AllowEditRoles)]
    [HttpPut("{id}")]
    public async Task<IActionResult> Update(
        int id,
        [FromBody]Site site, 
        [FromServices] ILogisticsService logisticsService,
        CancellationToken cancellationToken = default)
    {
        // The route id is written over whatever Nr the body carried, so a PUT to /5 with Nr 7 in
        // the body updates site 5; the key comes only from the URL.
        site.Nr = id;
        var result = await logisticsService.UpdateSiteAsync(site, cancellationToken);
        return HandleResult(result);
    }

    [RightsAuthorize(WtRight.AllowEditRoles)]
    [HttpDelete("{id}")]
    public async Task<IActionResult> Delete(
        int id,
        [FromServices] ILogisticsService logisticsService,
        CancellationToken cancellationToken = default)
    {
        var result = await logisticsService.DeleteSiteAsync(id, cancellationToken);
        return HandleResult(result);
    }

    /// <summary>
    /// Both ids come from the path and no body is read; the DELETE route below takes the same pair
    /// to remove the link.
    /// </summary>
    [RightsAuthorize(WtRight.AllowEditRoles)]
    [HttpPost("{siteId}/Roles/{roleId}")]
    public async Task<IActionResult> CreateRoleSite(
        int siteId, 
        int roleId, 
        [FromServices] ILogisticsService logisticsService,
        CancellationToken cancellationToken = default)
    {
        var result = await logisticsService.CreateRoleSiteAsync(siteId, roleId, cancellationToken);
        return HandleResult(result);
    }  
    
    [RightsAuthorize(WtRight.AllowEditRoles)]
    [HttpDelete("{siteId}/Roles/{roleId}")]
    public async Task<IActionResult> DeleteRoleSite(
        int siteId, 
        int roleId, 
        [FromServices] ILogisticsService logisticsService,
        CancellationToken cancellationToken = default)
    {
        var result = await logisticsService.DeleteRoleSiteAsync(siteId, roleId, cancellationToken);
        return HandleResult(result);
    }
}
