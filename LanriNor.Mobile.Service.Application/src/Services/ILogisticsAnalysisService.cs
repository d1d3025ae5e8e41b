using ErrorOr;
using Microsoft.AspNetCore.OData.Query;
using LanriNor.Mobile.Service.Application.Dtos.Logistics;
using LanriNor.Mobile.Service.Application.Dtos.LogisticsAnalysis;
using LanriNor.Mobile.Service.Application.Dtos.OData;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Application.Services;

/// <summary>
/// Service for retrieving stock overview.
/// </summary>
public interface ILogisticsAnalysisService
{
    /// <summary>
    /// Retrieves a list of site parts with nested data and returns them as an <see cref="ODataResult"/> paged object.
    /// </summary>
    /// <param name="options">The OData query options. It can filter, sort, paging the query.</param>
    /// <param name="request">The site part query request.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>A task that represents the asynchronous operation. The task result contains <see cref="ODataResult"/>.</returns>
    Task<ErrorOr<ODataResult>> GetSitePartsAsync(ODataQueryOptions<SitePart> options, SitePartQueryDto request, CancellationToken cancellationToken = default);

    /// <summary>
    /// Retrieves the ordered quantity of site parts.
    /// </summary>
    /// <param name="request">The site part query request.</param>
    /// <returns>An error or the ordered quantity.</returns>
    ErrorOr<int> GetSitePartOrdered(SitePartQueryDto request);

    /// <summary>
    /// Retrieves the total ordered quantity for a collection of parts.
    /// </summary>
    /// <param name="partIds">The collection of part IDs.</param>
    /// <param name="siteNr">Optional site identifier to filter the query; if null, no site filtering is applied.</param>
    /// <returns>An error or a collection of <see cref="PartOrderedDto"/>.</returns>
    ErrorOr<IEnumerable<PartOrderedDto>> GetSitePartsOrdered(ICollection<int> partIds, int? siteNr = null);

    /// <summary>
    /// Computes available part quantities for a site.
    /// </summary>
    /// <param name="accountNr">The account number used to filter site parts.</param>
    /// <param name="partIds">Collection of part IDs to evaluate.</param>
    /// <returns>An error or a collection of <see cref="PartAvailableDto"/>.</returns>
    ErrorOr<IEnumerable<PartAvailableDto>> GetSitePartsAvailable(int accountNr, ICollection<int> partIds);

    /// <summary>
    /// Retrieves a list of site parts with nested data and return them as a readonly <see cref="SitePartSummaryDto"/>.
    /// </summary>
    /// <param name="request">The site part query request.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>A task that represents the asynchronous operation. The task result contains <see cref="SitePartSummaryDto"/>.</returns>
    Task<ErrorOr<SitePartSummaryDto>> GetSitePartSummaryAsync(SitePartQueryDto request, CancellationToken cancellationToken = default);

    /// <summary>
    /// Gets the wear parts expense.
    /// </summary>
    /// <remarks>The data is probably not up to date, <b>calculating the sum takes a long time.</b></remarks>
    /// <param name="logisticsAnalysis">The header information.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>The top wear part expenses for the specified time range.</returns>
    Task<ErrorOr<LabelData<float>>> GetWearPartsExpenseAsync(LogisticsAnalysisDto logisticsAnalysis, CancellationToken cancellationToken = default);

    /// <summary>
    /// Gets the expense per month.
    /// </summary>
    /// <remarks>The data is probably not up to date, <b>calculating the sum takes a long time.</b></remarks>
    /// <param name="logisticsAnalysis">The header information.</param>
    /// <param name="partIds">A collection of part identifiers.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>The top part expenses grouped by month for the specified time range and parts.</returns>
    Task<ErrorOr<LabelData<float>>> GetExpensePerMonthAsync(LogisticsAnalysisDto logisticsAnalysis, ICollection<int> partIds, CancellationToken cancellationToken = default);

    /// <summary>
    /// Gets the expense per part.
    /// </summary>
    /// <remarks>The data is probably not up to date, <b>calculating the sum takes a long time.</b></remarks>
    /// <param name="logisticsAnalysis">The header information.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>The top expenses by parts for the specified time range.</returns>
    Task<ErrorOr<LabelData<float>>> GetExpensePerPartAsync(LogisticsAnalysisDto logisticsAnalysis, CancellationToken cancellationToken = default);

    /// <summary>
    /// Gets the expenses per cost center.
    /// </summary>
    /// <remarks>The data is probably not up to date, <b>calculating the sum takes a long time.</b></remarks>
    /// <param name="logisticsAnalysis">The header information.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>The top expenses by cost center for the specified time range.</returns>
    Task<ErrorOr<LabelData<float>>> GetExpensesPerAccountAsync(LogisticsAnalysisDto logisticsAnalysis, CancellationToken cancellationToken = default);

    /// <summary>
    /// Gets the expenses per user.
    /// </summary>
    /// <remarks>The data is probably not up to date, <b>calculating the sum takes a long time.</b></remarks>
    /// <param name="logisticsAnalysis">The header information.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>The top expenses by users for the specified time range.</returns>
    Task<ErrorOr<LabelData<float>>> GetExpensesPerUserAsync(LogisticsAnalysisDto logisticsAnalysis, CancellationToken cancellationToken = default);

    /// <summary>
    /// Gets the top booking parts.
    /// </summary>
    /// <remarks>The data is probably not up to date, <b>calculating the sum takes a long time.</b></remarks>
    /// <param name="logisticsAnalysis">The header information.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>The top booking parts for the specified time range.</returns>
    Task<ErrorOr<LabelData<float>>> GetTopBookingPartsAsync(LogisticsAnalysisDto logisticsAnalysis, CancellationToken cancellationToken = default);

    /// <summary>
    /// Gets the top suppliers by price.
    /// </summary>
    /// <remarks>The data is probably not up to date, <b>calculating the sum takes a long time.</b></remarks>
    /// <param name="logisticsAnalysis">The header information.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>The top suppliers by price for the specified time range.</returns>
    Task<ErrorOr<LabelData<float>>> GetTopSuppliersPriceAsync(LogisticsAnalysisDto logisticsAnalysis, CancellationToken cancellationToken = default);

    /// <summary>
    /// Gets the top parts stock price by WZG.
    /// </summary>
    /// <remarks>The data is probably not up to date, <b>calculating the sum takes a long time.</b></remarks>
    /// <param name="logisticsAnalysis">The header information.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>The top parts stock price by wzg for the specified time range.</returns>
    Task<ErrorOr<LabelData<float>>> GetTopPartsStockPriceWZGAsync(LogisticsAnalysisDto logisticsAnalysis, CancellationToken cancellationToken = default);

    /// <summary>
    /// Gets the top parts stock price by mask.
    /// </summary>
    /// <remarks>The data is probably not up to date, <b>calculating the sum takes a long time.</b></remarks>
    /// <param name="logisticsAnalysis">The header information.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>The top parts stock price by mask for the specified time range.</returns>
    Task<ErrorOr<LabelData<float>>> GetTopPartsStockPriceByMaskAsync(LogisticsAnalysisDto logisticsAnalysis, CancellationToken cancellationToken = default);

    /// <summary>
    /// Gets the site part min stock.
    /// </summary>
    /// <remarks>The data is probably not up to date, <b>calculating the sum takes a long time.</b></remarks>
    /// <param name="logisticsAnalysis">The header information.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>The site part min stock for the specified time range.</returns>
    Task<ErrorOr<LabelData<float>>> GetSitePartMinStockAsync(LogisticsAnalysisDto logisticsAnalysis, CancellationToken cancellationToken = default);

    /// <summary>
    /// Gets the transaction expense detail.
    /// </summary>
    /// <remarks>The data is probably not up to date, <b>calculating the sum takes a long time.</b></remarks>
    /// <param name="logisticsAnalysis">The header information.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>The list of transaction items.</returns>
    Task<ErrorOr<List<TransactionItem>>> GetTransactionsExpenseDetailAsync(LogisticsAnalysisDto logisticsAnalysis, CancellationToken cancellationToken = default);

    /// <summary>
    /// Get the transaction expense by account number.
    /// </summary>
    /// <remarks>The data is probably not up to date, <b>calculating the sum takes a long time.</b></remarks>
    /// <param name="logisticsAnalysis">The header information.</param>
    /// <param name="accountNr">The account number.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>The transaction expense by account.</returns>
    Task<ErrorOr<LabelData<float>>> GetTransactionExpenseByAccountAsync(LogisticsAnalysisDto logisticsAnalysis, int accountNr, CancellationToken cancellationToken = default);

    /// <summary>
    /// Retrieves a list of actions.
    /// </summary>
    /// <param name="request">The query request.</param>
    /// <returns>An <see cref="IQueryable{T}"/> of actions.</returns>
    IQueryable<LanriNor.Mobile.Shared.Domain.Entities.Data.Action> GetActions(ActionsDto request);
}
