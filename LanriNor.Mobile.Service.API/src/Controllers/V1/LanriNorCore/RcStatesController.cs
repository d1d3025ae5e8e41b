/*
 * Exposes Rcstate records through two GET routes backed by the injected core service: one answers
 * an OData collection query, and the other returns a single record by its id.
 */
using ErrorOr;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.OData.Query;
using System;
using LanriNor.Mobile.Service.Application.Dtos.OData;
using LanriNor.Mobile.Service.Application.Services;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.API.Controllers.V1.LanriNorCore;

public sealed class RcStatesController : ApiControllerBase
{
    [HttpGet]
    public async Task<ActionResult<ODataResult>> Get(
        ODataQueryOptions<Rcstate> options,
        [FromServices] IWtCoreService wtCoreService)
    {
        var dbQueryResult = await wtCoreService.GetRCStatesAsync(options);
        return HandleResult(dbQueryResult);
    }

    [EnableQuery]
    [HttpGet("{id}")]
    [ProducesResponseType(typeof(Rcstate), StatusCodes.Status200OK)]
    public IActionResult GetById(
        int id,
        ODataQueryOptions<Rcstate> options,
        [FromServices] IWtCoreService wtCoreService)
    {
        // The service lookup here is synchronous, and its result goes to QuerySingle together with
        // the OData options bound from this request.
        return options.QuerySingle(wtCoreService.GetRCState(id));
    }
}
