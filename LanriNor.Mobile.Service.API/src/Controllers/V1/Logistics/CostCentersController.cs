/*
 * Exposes cost centers, typed against the Account entity, over HTTP with OData reads plus create,
 * update and delete. Every action calls the logistics service. Request bodies are mapped into a
 * CostCenterDto, and each ErrorOr outcome is turned into a response by HandleResult. The three
 * write actions carry the SettingsCompanyEdit rights attribute; the reads do not.
 */
using ErrorOr;

using Microsoft.AspNetCore.Http;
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

public sealed class CostCentersController : ApiControllerBase
{
    [HttpGet]
    public async Task<ActionResult<ODataResult>> Get(ODataQueryOptions<Account> options, [FromServices]ILogisticsService logisticsService)
    {
        ErrorOr<ODataResult> result = await logisticsService.GetCostCentersAsync(options);
        return HandleResult(result);
    }

    [HttpGet("{id}")]
    [EnableQuery]
    [ProducesResponseType(typeof(Account), StatusCodes.Status200OK)]
    public IActionResult GetById(int id, ODataQueryOptions<Account> options, [FromServices]ILogisticsService logisticsService)
    {
        return options.QuerySingle(logisticsService.GetCostCenter(id));
    }

    [RightsAuthorize(WtRight.SettingsCompanyEdit)]
    [HttpPost]
    [ProducesResponseType(typeof(int), StatusCodes.Status200OK)]
    public async Task<IActionResult> Create(
        [FromBody]CostCenterRequest request,
        [FromServices]ILogisticsService logisticsService,
        CancellationToken cancellationToken = default)
    {
        // On create, the number comes from the request body. The service's result is a nullable
        // int, while the response is declared as an int.
        ErrorOr<int?> result = await logisticsService.CreateCostCenterAsync(new CostCenterDto(
            request.Nr,
            request.AccountTypeNr,
            request.Caption,
            request.SiteNr), cancellationToken);
        return HandleResult(result);
    }

    [RightsAuthorize(WtRight.SettingsCompanyEdit)]
    [HttpPut("{id}")]
    public async Task<IActionResult> Update(int id, [FromBody]CostCenterRequest request, [FromServices]ILogisticsService logisticsService, CancellationToken cancellationToken = default)
    {
        // On update, the route id takes the place of request.Nr in the DTO. A number sent in the
        // body is therefore ignored and cannot renumber the cost center.
        ErrorOr<Success> result = await logisticsService.UpdateCostCenterAsync(new CostCenterDto(
            id,
            request.AccountTypeNr,
            request.Caption,
            request.SiteNr), cancellationToken);
        return HandleResult(result);
    }

    [RightsAuthorize(WtRight.SettingsCompanyEdit)]
    [HttpDelete("{id}")]
    public async Task<IActionResult> Delete(int id, [FromServices]ILogisticsService logisticsService, CancellationToken cancellationToken = default)
    {
        // Deletion needs only the route id. The cancellation token is passed through so that an
        // aborted request can stop the service call.
        ErrorOr<Success> result = await logisticsService.DeleteCostCenterAsync(id, cancellationToken);
        return HandleResult(result);
    }
}
