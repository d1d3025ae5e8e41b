/*
 * Serves action types read-only over HTTP. The collection endpoint passes its OData options to the
 * logistics service, which returns an ErrorOr-wrapped ODataResult. The single-item endpoint hands
 * one service lookup to the OData query layer.
 */
using ErrorOr;

using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.OData.Query;

using LanriNor.Mobile.Service.Application.Dtos.OData;
using LanriNor.Mobile.Service.Application.Services;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.API.Controllers.V1.Logistics;

public sealed class ActionTypesController : ApiControllerBase
{
    [HttpGet]
    public async Task<ActionResult<ODataResult>> Get(ODataQueryOptions<ActionType> options, [FromServices]ILogisticsService logisticsService)
    {
        // The options are applied inside the service call, so this action carries no EnableQuery
        // attribute.
        ErrorOr<ODataResult> result = await logisticsService.GetActionTypesAsync(options);
        return HandleResult(result);
    }

    [HttpGet("{id}")]
    [EnableQuery]
    [ProducesResponseType(typeof(ActionType), StatusCodes.Status200OK)]
    public IActionResult GetById(int id, ODataQueryOptions<ActionType> options, [FromServices]ILogisticsService logisticsService)
    {
        return options.QuerySingle(logisticsService.GetActionType(id));
    }
}
