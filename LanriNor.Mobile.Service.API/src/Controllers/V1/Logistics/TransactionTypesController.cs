using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.OData.Query;
using Swashbuckle.AspNetCore.Annotations;
using LanriNor.Mobile.Service.API.Features;
using LanriNor.Mobile.Service.Application.Dtos.OData;
using LanriNor.Mobile.Service.Application.Services;
using LanriNor.Mobile.Service.Domain.Models.Permissions;
using LanriNor.Mobile.Shared.Domain.Models;

namespace LanriNor.Mobile.Service.API.Controllers.V1.Logistics;

/// <summary>
/// Types.
/// </summary>
public sealed class TransactionTypesController : ApiControllerBase
{
    /// <summary>
    /// Types.
    /// </summary>
    [HttpGet]
    public async Task<ActionResult<ODataResult>> Get(ODataQueryOptions<LanriNor.Mobile.Shared.Domain.Entities.Data.ActionType> options, [FromServices] ILogisticsService logisticsService)
        => HandleResult(await logisticsService.GetTransactionTypesAsync(options));

    /// <summary>
    /// Type.
    /// </summary>
    [HttpGet("{id}")]
    [EnableQuery]
    [ProducesResponseType(typeof(LanriNor.Mobile.Shared.Domain.Entities.Data.ActionType), 200)]
    public IActionResult GetById(int id, ODataQueryOptions<LanriNor.Mobile.Shared.Domain.Entities.Data.ActionType> options, [FromServices] ILogisticsService logisticsService)
        => options.QuerySingle(logisticsService.GetTransactionType(id));
}
