/*
 * Reads and writes logistics transactions, exposed as RoleActionAccount entities, through
 * ILogisticsService. The list action gives the OData options to the service. The single-item
 * action hands the service's lookup for one id to QuerySingle together with the options. The three
 * writes build a TransactionDto from the request and return the service result through
 * HandleResult. All writes, update and delete included, need WtRight.CreateTransactions.
 */
using CorrelationId;
using ErrorOr;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.OData.Deltas;
using Microsoft.AspNetCore.OData.Query;
using Microsoft.EntityFrameworkCore;
using Swashbuckle.AspNetCore.Annotations;
using LanriNor.Mobile.Service.API.Features;
using LanriNor.Mobile.Service.Application.Dtos.Logistics;
using LanriNor.Mobile.Service.Application.Dtos.OData;
using LanriNor.Mobile.Service.Application.Http;
using LanriNor.Mobile.Service.Application.Services;
using LanriNor.Mobile.Service.Domain.Models.Permissions;
using LanriNor.Mobile.Shared.Domain.Models;

namespace LanriNor.Mobile.Service.API.Controllers.V1.Logistics;

/// <summary>
/// Logistics transactions.
/// </summary>
public sealed class TransactionsController : ApiControllerBase
{
    /// <summary>
    /// Transactions.
    /// </summary>
    [HttpGet]
    public async Task<ActionResult<ODataResult>> Get(ODataQueryOptions<LanriNor.Mobile.Shared.Domain.Entities.Data.RoleActionAccount> options, [FromServices] ILogisticsService logisticsService)
        => HandleResult(await logisticsService.GetTransactionsAsync(options));

    /// <summary>
    /// Transaction.
    /// </summary>
    [HttpGet("{id}")]
    [EnableQuery]
    [ProducesResponseType(typeof(LanriNor.Mobile.Shared.Domain.Entities.Data.RoleActionAccount), 200)]
    public IActionResult GetById(int id, ODataQueryOptions<LanriNor.Mobile.Shared.Domain.Entities.Data.RoleActionAccount> options, [FromServices] ILogisticsService logisticsService)
        => options.QuerySingle(logisticsService.GetTransaction(id));

    /// <summary>
    /// Creates a new transaction.
    /// </summary>
    [RightsAuthorize(WtRight.CreateTransactions)]
    [HttpPost]
    [ProducesResponseType(typeof(int), 200)]
    public async Task<IActionResult> Create([FromBody] TransactionRequest request, [FromServices] ILogisticsService logisticsService, CancellationToken cancellationToken = default)
    {
        // The number of the new transaction comes from request.Nr. The remaining fields are passed
        // by position, so their order must match the TransactionDto constructor or values land in
        // the wrong fields.
        var result = await logisticsService.CreateTransactionAsync(
            new TransactionDto(request.Nr, request.ActionTypeNr, request.UserRoleId, request.AccountNrTo, request.AccountNrFrom, request.Caption),
            cancellationToken);

        return HandleResult(result);
    }

    /// <summary>
    /// Updates an existing transaction.
    /// </summary>
    [RightsAuthorize(WtRight.CreateTransactions)]
    [HttpPut("{id}")]
    public async Task<IActionResult> Update(int id, [FromBody] TransactionRequest request, [FromServices] ILogisticsService logisticsService, CancellationToken cancellationToken = default)
    {
        // Same DTO as Create, except the first field is the route id, so an Nr sent in the body is
        // ignored on update.
        var result = await logisticsService.UpdateTransactionAsync(
            new TransactionDto(id, request.ActionTypeNr, request.UserRoleId, request.AccountNrTo, request.AccountNrFrom, request.Caption),
            cancellationToken);

        return HandleResult(result);
    }

    /// <summary>
    /// Deletes a transaction.
    /// </summary>
    [RightsAuthorize(WtRight.CreateTransactions)]
    [HttpDelete("{id}")]
    public async Task<IActionResult> Delete(int id, [FromServices] ILogisticsService logisticsService, CancellationToken cancellationToken = default)
    {
        // Deletion goes by the route id alone; no request body is read.
        var result = await logisticsService.DeleteTransactionAsync(id, cancellationToken);
        return HandleResult(result);
    }
}
