/*
 * Serves supplier records as Address entities. It offers OData-queryable reads plus create, update
 * and delete, which build a SupplierDto from the request body and pass it to ILogisticsService.
 * Reads carry no RightsAuthorize attribute, while each write requires WtRight.ARTICLES. Results go
 * through HandleResult from ApiControllerBase, except in GetById, which returns through the
 * options' QuerySingle extension.
 */
using ErrorOr;

using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.OData.Query;

using LanriNor.Mobile.Service.API.Features;
using LanriNor.Mobile.Service.Application.Dtos.Logistics;
using LanriNor.Mobile.Service.Application.Dtos.OData;
using LanriNor.Mobile.Service.Application.Http;
using LanriNor.Mobile.Service.Application.Services;
using LanriNor.Mobile.Shared.Domain.Entities.Data;
using LanriNor.Mobile.Shared.Domain.Models;

namespace LanriNor.Mobile.Service.API.Controllers.V1.Logistics;

public sealed class SuppliersController : ApiControllerBase
{
    [HttpGet]
    public async Task<ActionResult<ODataResult>> Get(
        ODataQueryOptions<Address> options,
        [FromServices] ILogisticsService logisticsService)
    {
        // The OData options go to the service unapplied, and this read takes no cancellation
        // token.
        var result = await logisticsService.GetSuppliersAsync(options);
        return HandleResult(result);
    }

    [HttpGet("{id}")]
    [EnableQuery]
    [ProducesResponseType(typeof(Address), StatusCodes.Status200OK)]
    public IActionResult GetById(int id, ODataQueryOptions<Address> options, [FromServices] ILogisticsService logisticsService)
    {
        // The lookup is synchronous, and its result is returned through QuerySingle with the same
        // options the action received.
        var result = logisticsService.GetSupplier(id);
        return options.QuerySingle(result);
    }

    [RightsAuthorize(WtRight.ARTICLES)]
    [HttpPost]
    [ProducesResponseType(typeof(int), StatusCodes.Status200OK)]
    public async Task<IActionResult> Create([FromBody] SupplierRequest request, [FromServices] ILogisticsService logisticsService, CancellationToken cancellationToken = default)
    {
        // On create the supplier number comes from the body (request.Nr), so the caller supplies
        // the key. The declared 200 payload is an int.
        var dto = new SupplierDto(request.Nr, request.Caption, request.Address, request.Tel, request.Fax, request.Email, request.Text, request.Rem);
        var result = await logisticsService.CreateSupplierAsync(dto, cancellationToken);
        return HandleResult(result);
    }

    [RightsAuthorize(WtRight.ARTICLES)]
    [HttpPut("{id}")]
    public async Task<IActionResult> Update(int id, [FromBody] SupplierRequest request, [FromServices] ILogisticsService logisticsService, CancellationToken cancellationToken = default)
    {
        // The route id takes the place of request.Nr, so any number in the body is ignored on
        // update: PUT 5 with Nr 9 in the body updates supplier 5.
        var dto = new SupplierDto(id, request.Caption, request.Address, request.Tel, request.Fax, request.Email, request.Text, request.Rem);
        var result = await logisticsService.UpdateSupplierAsync(dto, cancellationToken);
        return HandleResult(result);
    }

    [RightsAuthorize(WtRight.ARTICLES)]
    [HttpDelete("{id}")]
    public async Task<IActionResult> Delete(int id, [FromServices] ILogisticsService logisticsService, CancellationToken cancellationToken = default)
    {
        // Only the route id is used; no body is read for deletion.
        var result = await logisticsService.DeleteSupplierAsync(id, cancellationToken);
        return HandleResult(result);
    }
}
