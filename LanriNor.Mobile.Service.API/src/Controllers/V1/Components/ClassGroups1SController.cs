/*
 * Exposes ClassGroups1 records over HTTP. Get applies the caller's OData query options to the
 * ClassGroups1s set of WTDataDbContext, read with AsNoTracking so the returned entities are not
 * tracked. Create, Update and Delete hand the request to IClassService and pass what it returns to
 * HandleResult from ApiControllerBase. Only the three write actions carry RightsAuthorize with
 * WtRight.Components; Get has no such attribute here. Dependencies arrive as FromServices
 * parameters per action, so the controller keeps no state between requests.
 */
using CorrelationId;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.OData.Query;
using Swashbuckle.AspNetCore.Annotations;
using LanriNor.Mobile.Shared.Domain.Dtos.Classes;
using LanriNor.Mobile.Service.Application.Services;
using LanriNor.Mobile.Service.Infrastructure.Persistence;
using Microsoft.EntityFrameworkCore;
using LanriNor.Mobile.Service.API.Features;
using LanriNor.Mobile.Service.Application.Dtos.OData;
using LanriNor.Mobile.Service.Application.Http;
using LanriNor.Mobile.Service.Application.Repositories;
using LanriNor.Mobile.Shared.Domain.Models;

namespace LanriNor.Mobile.Service.API.Controllers.V1.Components;

/// <summary>
/// Classifications.
/// </summary>
public sealed class ClassGroups1SController : ApiControllerBase
{
    /// <summary>
    /// Classifications.
    /// </summary>
    [HttpGet]
    public ODataResult Get(ODataQueryOptions<LanriNor.Mobile.Shared.Domain.Entities.Data.ClassGroups1> options, [FromServices] WTDataDbContext wtDbContext)
        => options.Query(wtDbContext.ClassGroups1s.AsNoTracking());

    /// <summary>
    /// Create classification.
    /// </summary>
    [HttpPost]
    [RightsAuthorize(WtRight.Components)]
    public async Task<IActionResult> Create([FromBody] ClassGroups1Dto classGroups1Dto, [FromServices] IClassService classService, CancellationToken cancellationToken = default)
    {
        // The DTO from the body goes to the service as bound, with no checks made on it in this
        // action.
        var result = await classService.CreateClassGroup1Async(classGroups1Dto, cancellationToken);
        return HandleResult(result);
    }

    /// <summary>
    /// Update classification.
    /// </summary>
    [HttpPut]
    [RightsAuthorize(WtRight.Components)]
    public async Task<IActionResult> Update([FromBody] ClassGroups1Dto classGroups1Dto, [FromServices] IClassService classService, CancellationToken cancellationToken = default)
    {
        // The record to change is identified by the DTO itself, since this route has no id
        // segment.
        var result = await classService.UpdateClassGroup1Async(classGroups1Dto, cancellationToken);
        return HandleResult(result);
    }

    /// <summary>
    /// Delete classification.
    /// </summary>
    [HttpDelete("{id}")]
    [RightsAuthorize(WtRight.Components)]
    public async Task<IActionResult> Delete(int id, [FromServices] IClassService classService, CancellationToken cancellationToken = default)
    {
        // The id comes from the route segment, so a request ending in /5 deletes the record with
        // id 5.
        var result = await classService.DeleteClassGroup1Async(id, cancellationToken);
        return HandleResult(result);
    }
}
