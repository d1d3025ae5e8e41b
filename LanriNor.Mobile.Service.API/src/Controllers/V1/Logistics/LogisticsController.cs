/*
 * Exposes HTTP GET endpoints for site-part stock, ordered and available quantities, and logistics
 * expense analyses. Each endpoint is a thin pass-through to ILogisticsAnalysisService. Every
 * action receives that service by method injection through [FromServices] and turns route and
 * query values into the service's input: a SitePartQueryDto, a part-id collection, or
 * LogisticsAnalysisRequest.ToDto(). It then hands whatever the service returns to HandleResult
 * from ApiControllerBase. The controller holds no fields, so no action depends on another having
 * run first. Async actions forward the request's CancellationToken; the three synchronous ones
 * take none.
 */
using ErrorOr;

using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.OData.Query;

using LanriNor.Mobile.Service.Application.Dtos.Logistics;
using LanriNor.Mobile.Service.Application.Dtos.LogisticsAnalysis;
using LanriNor.Mobile.Service.Application.Http;
using LanriNor.Mobile.Service.Application.Services;
using LanriNor.Mobile.Shared;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.API.Controllers.V1.Logistics;

public sealed class LogisticsController : ApiControllerBase
{
    [HttpGet("SitePart/{siteNr}/Part/{partId}")]
    public async Task<ActionResult<Application.Dtos.OData.ODataResult>> GetSiteParts(
        [FromServices] ILogisticsAnalysisService logisticsAnalysisService,
        int siteNr,
        int partId,
        ODataQueryOptions<SitePart> options,
        CancellationToken cancellationToken = default)
    {
        // SitePartQueryDto takes the part id first and the site number second, the reverse of
        // their order in the route, so SitePart/3/Part/17 builds SitePartQueryDto(17, 3). The
        // controller does not apply the OData options itself; they go to the service together with
        // the dto.
        var result = await logisticsAnalysisService.GetSitePartsAsync(options,
                                                                      new SitePartQueryDto(partId, siteNr),
                                                                      cancellationToken);
        return HandleResult(result);
    }

    [HttpGet("SitePart/Part/{partId}")]
    public async Task<ActionResult<Application.Dtos.OData.ODataResult>> GetAllSiteParts(
        int partId,
        ODataQueryOptions<SitePart> options,
        [FromServices] ILogisticsAnalysisService logisticsAnalysisService,
        CancellationToken cancellationToken = default)
    {
        // Same service call as GetSiteParts, but the dto is built from the part id alone, so the
        // site number is left to whatever the one-argument constructor sets. The different
        // parameter order from GetSiteParts does not affect binding, since each parameter is bound
        // by name or source.
        var result = await logisticsAnalysisService.GetSitePartsAsync(options,
                                                                      new SitePartQueryDto(partId),
                                                                      cancellationToken);
        return HandleResult(result);
    }

    [HttpGet("SitePart/{siteNr}/Part/{partId}/Ordered")]
    [ProducesResponseType(typeof(int), StatusCodes.Status200OK)]
    public IActionResult GetSitePartOrdered(
        int siteNr,
        int partId,
        [FromServices] ILogisticsAnalysisService logisticsAnalysisService)
    {
        // This is a synchronous call, so unlike the async actions it cannot be cancelled through a
        // request token. The declared 200 payload is a single int rather than a list.
        var result = logisticsAnalysisService.GetSitePartOrdered(new SitePartQueryDto(partId, siteNr));
        return HandleResult(result);
    }

    [HttpGet("SitePart/{siteNr}/Ordered")]
    [ProducesResponseType(typeof(IEnumerable<PartOrderedDto>), StatusCodes.Status200OK)]
    public IActionResult GetSitePartsOrdered(
        int siteNr,
        [FromQuery] ICollection<int> partIds,
        [FromServices] ILogisticsAnalysisService logisticsAnalysisService)
    {
        // partIds binds from repeated query keys, e.g. ?partIds=4&partIds=9 gives {4, 9}. Here the
        // list is passed before the site number, the opposite order from the account endpoint
        // below.
        var result = logisticsAnalysisService.GetSitePartsOrdered(partIds, siteNr);
        return HandleResult(result);
    }

    [HttpGet("Account/{accountNr}/Available")]
    [ProducesResponseType(typeof(IEnumerable<PartAvailableDto>), StatusCodes.Status200OK)]
    public IActionResult GetSitePartAvailable(
        int accountNr,
        [FromQuery] ICollection<int> partIds,
        [FromServices] ILogisticsAnalysisService logisticsAnalysisService)
    {
        // Availability is keyed by the account number from the route rather than a site number,
        // even though the action name says SitePart. The account number is passed first and the id
        // list second.
        var result = logisticsAnalysisService.GetSitePartsAvailable(accountNr, partIds);
        return HandleResult(result);
    }

    [HttpGet("SitePart/{siteNr}/Part/{partId}/Summary")]
    [ProducesResponseType(typeof(SitePartSummaryDto), StatusCodes.Status200OK)]
    public async Task<IActionResult> GetSitePartSummary(
        int siteNr,
        int partId,
        [FromServices] ILogisticsAnalysisService logisticsAnalysisService,
        CancellationToken cancellationToken = default)
    {
        // The same SitePartQueryDto argument order applies here: part id first, then site number.
        var result = await logisticsAnalysisService.GetSitePartSummaryAsync(new SitePartQueryDto(partId, siteNr), cancellationToken);
        return HandleResult(result);
    }

    #region Analysis

    [HttpGet("Analysis/Months/WearParts/Expenses")]
    [ProducesResponseType(typeof(LabelData<float>), StatusCodes.Status200OK)]
    public async Task<IActionResult> GetWearPartsExpense(
        [FromQuery] LogisticsAnalysisRequest request,
        [FromServices] ILogisticsAnalysisService logisticsAnalysisService,
        CancellationToken cancellationToken = default)
    {
        // Every analysis action in this region binds LogisticsAnalysisRequest from the query
        // string and converts it with ToDto before calling the service. Each endpoint differs only
        // in which service method receives that dto.
        var result = await logisticsAnalysisService.GetWearPartsExpenseAsync(request.ToDto(), cancellationToken);
        return HandleResult(result);
    }

    [HttpGet("Analysis/Months/Parts/Expenses")]
    [ProducesResponseType(typeof(LabelData<float>), StatusCodes.Status200OK)]
    public async Task<IActionResult> GetExpensePerMonth(
        [FromQuery] LogisticsAnalysisRequest request,
        [FromServices] ILogisticsAnalysisService logisticsAnalysisService,
        CancellationToken cancellationToken = default)
    {
        // An empty part-id array is passed here, while the overload below passes a one-element
        // list. Both actions share the method name and are told apart only by their route
        // templates.
        var result = await logisticsAnalysisService.GetExpensePerMonthAsync(request.ToDto(), Array.Empty<int>(), cancellationToken);
        return HandleResult(result);
    }

    [HttpGet("Analysis/Months/Parts/{partId}/Expenses")]
    [ProducesResponseType(typeof(LabelData<float>), StatusCodes.Status200OK)]
    public async Task<IActionResult> GetExpensePerMonth(
        int partId,
        [FromQuery] LogisticsAnalysisRequest request,
        [FromServices] ILogisticsAnalysisService logisticsAnalysisService,
        CancellationToken cancellationToken = default)
    {
        // [partId] is a collection expression that builds a one-element collection, so
        // Parts/42/Expenses hands the service {42}.
        var result = await logisticsAnalysisService.GetExpensePerMonthAsync(request.ToDto(), [partId], cancellationToken);
        return HandleResult(result);
    }

    [HttpGet("Analysis/Parts/Expenses")]
    [ProducesResponseType(typeof(LabelData<float>), StatusCodes.Status200OK)]
    public async Task<IActionResult> GetExpensePerPart(
        [FromQuery] LogisticsAnalysisRequest request,
        [FromServices] ILogisticsAnalysisService logisticsAnalysisService,
        CancellationToken cancellationToken = default)
    {
        var result = await logisticsAnalysisService.GetExpensePerPartAsync(request.ToDto(), cancellationToken);
        return HandleResult(result);
    }

    [HttpGet("Analysis/Accounts/WearParts/Expenses")]
    [ProducesResponseType(typeof(LabelData<float>), StatusCodes.Status200OK)]
    public async Task<IActionResult> GetExpensesPerAccount(
        [FromQuery] LogisticsAnalysisRequest request,
        [FromServices] ILogisticsAnalysisService logisticsAnalysisService,
        CancellationToken cancellationToken = default)
    {
        var result = await logisticsAnalysisService.GetExpensesPerAccountAsync(request.ToDto(), cancellationToken);
        return HandleResult(result);
    }

    [HttpGet("Analysis/Users/WearParts/Expenses")]
    [ProducesResponseType(typeof(LabelData<float>), StatusCodes.Status200OK)]
    public async Task<IActionResult> GetExpensesPerUser(
        [FromQuery] LogisticsAnalysisRequest request,
        [FromServices] ILogisticsAnalysisService logisticsAnalysisService,
        CancellationToken cancellationToken = default)
    {
        var result = await logisticsAnalysisService.GetExpensesPerUserAsync(request.ToDto(), cancellationToken);
        return HandleResult(result);
    }

    [HttpGet("Analysis/Bookings/Expenses")]
    [ProducesResponseType(typeof(LabelData<float>), StatusCodes.Status200OK)]
    public async Task<IActionResult> GetTopBookingParts(
        [FromQuery] LogisticsAnalysisRequest request,
        [FromServices] ILogisticsAnalysisService logisticsAnalysisService,
        CancellationToken cancellationToken = default)
    {
        var result = await logisticsAnalysisService.GetTopBookingPartsAsync(request.ToDto(), cancellationToken);
        return HandleResult(result);
    }

    [HttpGet("Analysis/Suppliers/Expenses")]
    [ProducesResponseType(typeof(LabelData<float>), StatusCodes.Status200OK)]
    public async Task<IActionResult> GetTopSuppliersPrice(
        [FromQuery] LogisticsAnalysisRequest request,
        [FromServices] ILogisticsAnalysisService logisticsAnalysisService,
        CancellationToken cancellationToken = default)
    {
        var result = await logisticsAnalysisService.GetTopSuppliersPriceAsync(request.ToDto(), cancellationToken);
        return HandleResult(result);
    }

    [HttpGet("Analysis/Parts/SiteParts/Values")]
    [ProducesResponseType(typeof(LabelData<float>), StatusCodes.Status200OK)]
    public async Task<IActionResult> GetTopPartsStockPriceWZG(
        [FromQuery] LogisticsAnalysisRequest request,
        [FromServices] ILogisticsAnalysisService logisticsAnalysisService,
        CancellationToken cancellationToken = default)
    {
        // The service method name is forwarded as it stands. Like its neighbours, this action only
        // converts the request and returns HandleResult's output.
        var result = await logisticsAnalysisService.GetTopPartsStockPriceWZGAsync(request.ToDto(), cancellationToken);
        return HandleResult(result);
    }

    [HttpGet("Analysis/Masks/SiteParts/Values")]
    [ProducesResponseType(typeof(LabelData<float>), StatusCodes.Status200OK)]
    public async Task<IActionResult> GetTopPartsStockPriceByMask(
        [FromQuery] LogisticsAnalysisRequest request,
        [FromServices] ILogisticsAnalysisService logisticsAnalysisService,
        CancellationToken cancellationToken = default)
    {
        var result = await logisticsAnalysisService.GetTopPartsStockPriceByMaskAsync(request.ToDto(), cancellationToken);
        return HandleResult(result);
    }

    [HttpGet("Analysis/Site/MinStock")]
    [ProducesResponseType(typeof(LabelData<float>), StatusCodes.Status200OK)]
    public async Task<IActionResult> GetSitePartMinStock(
        [FromQuery] LogisticsAnalysisRequest request,
        [FromServices] ILogisticsAnalysisService logisticsAnalysisService,
        CancellationToken cancellationToken = default)
    {
        var result = await logisticsAnalysisService.GetSitePartMinStockAsync(request.ToDto(), cancellationToken);
        return HandleResult(result);
    }

    #endregion

    /// <summary>
    /// This action sits outside the Analysis region but takes the same LogisticsAnalysisRequest.
    /// Its declared payload is a list of TransactionItem rather than LabelData&lt;float&gt;.
    /// </summary>
    [HttpGet("Transactions")]
    [ProducesResponseType(typeof(List<Application.Dtos.LogisticsAnalysis.TransactionItem>), StatusCodes.Status200OK)]
    public async Task<IActionResult> GetTransactionsExpenseDetail(
        [FromQuery] LogisticsAnalysisRequest request,
        [FromServices] ILogisticsAnalysisService logisticsAnalysisService,
        CancellationToken cancellationToken = default)
    {
        var result = await logisticsAnalysisService.GetTransactionsExpenseDetailAsync(request.ToDto(), cancellationToken);
        return HandleResult(result);
    }

    [HttpGet("Account/{nr}/TransactionAnalysis")]
    [ProducesResponseType(typeof(LabelData<float>), StatusCodes.Status200OK)]
    public async Task<IActionResult> GetTransactionExpenseByAccount(
        int nr,
        [FromQuery] LogisticsAnalysisRequest request,
        [FromServices] ILogisticsAnalysisService logisticsAnalysisService,
        CancellationToken cancellationToken = default)
    {
        // The account number from the route travels as its own argument after the converted
        // request, not inside the dto that ToDto builds.
        var result = await logisticsAnalysisService.GetTransactionExpenseByAccountAsync(request.ToDto(), nr, cancellationToken);
        return HandleResult(result);
    }
}
