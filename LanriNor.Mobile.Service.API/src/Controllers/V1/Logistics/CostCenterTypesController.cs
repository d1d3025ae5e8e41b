/*
 * Serves cost center types read-only over HTTP, typed against the AccountType entity. The
 * collection endpoint hands OData option handling to the logistics service and returns its ErrorOr
 * result. The single-item endpoint passes one service lookup to the OData query layer.
 */
using ErrorOr;

using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.OData.Query;

using LanriNor.Mobile.Service.Application.Dtos.OData;
using LanriNor.Mobile.Service.Application.Services;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.API.Controllers.V1.Logistics;

public sealed class CostCenterTypesController : ApiControllerBase
{
    [HttpGet]
    public async Task<ActionResult<ODataResult>> Get(ODataQueryOptions<AccountType> options, [FromServices]ILogisticsService logisticsService)
    {
        ErrorOr<ODataResult> result = await logisticsService.GetCostCenterTypesAsync(options);
        return HandleResult(result);
    }

    [HttpGet("{id}")]
    [EnableQuery]
    [ProducesResponseType(typeof(AccountType), StatusCodes.Status200OK)]
    public IActionResult GetById(int id, ODataQueryOptions<AccountType> options, [FromServices]ILogisticsService logisticsService)
    {
        // EnableQuery applies the request's OData options to this single lookup result.
        return options.QuerySingle(logisticsService.GetCostCenterType(id));
    }
}
