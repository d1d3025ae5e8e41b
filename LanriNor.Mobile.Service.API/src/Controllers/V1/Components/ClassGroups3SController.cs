/*
 * Same pattern as the other class group controllers, but it reads and writes the Class entity. Get
 * applies OData options to the untracked Classes set, and the write actions call CreateClassAsync,
 * UpdateClassAsync and DeleteClassAsync on IClassService. Results go through HandleResult.
 * WtRight.Components gates the writes only. Each action gets its dependencies injected per
 * request.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.OData.Query;
using Microsoft.EntityFrameworkCore;
using LanriNor.Mobile.Service.API.Features;
using LanriNor.Mobile.Service.Application.Dtos.OData;
using LanriNor.Mobile.Service.Application.Http;
using LanriNor.Mobile.Service.Application.Repositories;
using LanriNor.Mobile.Service.Infrastructure.Persistence;
using LanriNor.Mobile.Shared.Domain.Dtos.Classes;
using LanriNor.Mobile.Shared.Domain.Models;

namespace LanriNor.Mobile.Service.API.Controllers.V1.Components;

/// <summary>
/// Classifications.
/// </summary>
public sealed class ClassGroups3SController : ApiControllerBase
{
    /// <summary>
    /// Classifications.
    /// </summary>
    [HttpGet]
    public ODataResult Get(ODataQueryOptions<LanriNor.Mobile.Shared.Domain.Entities.Data.Class> options, [FromServices] WTDataDbContext wtDbContext)
        => options.Query(wtDbContext.Classes.AsNoTracking());

    /// <summary>
    /// Create classification.
    /// </summary>
    [HttpPost]
    [RightsAuthorize(WtRight.Components)]
    public async Task<IActionResult> Create([FromBody] ClassDto classDto, [FromServices] IClassService classService, CancellationToken cancellationToken = default)
    {
        // The ClassDto is passed on unchanged, and the service result decides the response.
        var result = await classService.CreateClassAsync(classDto, cancellationToken);
        return HandleResult(result);
    }

    /// <summary>
    /// Update classification.
    /// </summary>
    [HttpPut]
    [RightsAuthorize(WtRight.Components)]
    public async Task<IActionResult> Update([FromBody] ClassDto classDto, [FromServices] IClassService classService, CancellationToken cancellationToken = default)
    {
        // As in the other class controllers, the body alone identifies the record to update.
        var result = await classService.UpdateClassAsync(classDto, cancellationToken);
        return HandleResult(result);
    }

    /// <summary>
    /// Delete classification.
    /// </summary>
    [HttpDelete("{id}")]
    [RightsAuthorize(WtRight.Components)]
    public async Task<IActionResult> Delete(int id, [FromServices] IClassService classService, CancellationToken cancellationToken = default)
    {
        // The route id is the only input to the delete.
        var result = await classService.DeleteClassAsync(id, cancellationToken);
        return HandleResult(result);
    }
}
