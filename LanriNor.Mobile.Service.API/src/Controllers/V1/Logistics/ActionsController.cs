/*
 * Lists actions in a date range through OData and posts logistics transactions, either one or
 * several per request. Transaction bodies arrive as UnValidatedActionRequest, are turned into DTOs
 * with CreateDto and are processed by ITransactionService. Its ErrorOr<TransactionResultDto> goes
 * through HandleResult, while the listing returns its OData result directly.
 */
using ErrorOr;

using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.OData.Query;

using System.Linq;

using LanriNor.Mobile.Service.Application.Dtos.Logistics;
using LanriNor.Mobile.Service.Application.Dtos.LogisticsTransaction;
using LanriNor.Mobile.Service.Application.Dtos.OData;
using LanriNor.Mobile.Service.Application.Http;
using LanriNor.Mobile.Service.Application.Services;
using LanriNor.Mobile.Service.Domain.Models.LogisticsTransactions;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

using Action = LanriNor.Mobile.Shared.Domain.Entities.Data.Action;

namespace LanriNor.Mobile.Service.API.Controllers.V1.Logistics;

public sealed class ActionsController : ApiControllerBase
{
  [HttpGet]
  public ODataResult Get(ODataQueryOptions<Action> options, [FromQuery] ActionsRequest request, [FromServices] ILogisticsAnalysisService logisticsAnalysisService)
  {
    // DateStart and DateEnd from the query string form an ActionsDto. Query then applies the OData
    // options to the actions the analysis service returns, with no HandleResult step.
    return options.Query(logisticsAnalysisService.GetActions(new ActionsDto(request.DateStart, request.DateEnd)));
  }

  [HttpPost("transaction")]
  public async Task<IActionResult> DoTransaction([FromBody] UnValidatedActionRequest data, [FromServices] ITransactionService transactionService, CancellationToken cancellationToken = default)
  {
    ErrorOr<TransactionResultDto> result = await transactionService.ProcessTransactionAsync(data.CreateDto(), cancellationToken);

    return HandleResult(result);
  }

  [HttpPost]
  public async Task<IActionResult> DoTransactions([FromBody] ICollection<UnValidatedActionRequest> data, [FromServices] ITransactionService transactionService, CancellationToken cancellationToken = default)
  {
    // ToList runs CreateDto on every item before the service is called. A null body makes Select
    // throw ArgumentNullException, and the whole batch yields one result.
    ErrorOr<TransactionResultDto> result = await transactionService.ProcessTransactionsAsync(data.Select(x => x.CreateDto()).ToList(), cancellationToken);

    return HandleResult(result);
  }
}
