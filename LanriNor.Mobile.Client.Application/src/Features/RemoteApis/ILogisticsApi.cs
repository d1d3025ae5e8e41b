/*
 * Declares the client-side contract for logistics remote calls: cost centers and their types,
 * action and transaction types, suppliers, transactions, site part stock, expense analyses and
 * action bookings. Every member except the Invalidate methods is asynchronous, takes a
 * CancellationToken that defaults to none, and returns an ErrorOr result, so a failure is carried
 * as errors inside the returned value. List calls take an optional ODataRequest and return an
 * ODataResponse wrapper. Single-item calls take an int id plus an optional ODataQueryRequest.
 * Parameterless, void Invalidate methods sit beside the cost center, action type, supplier and
 * transaction groups.
 */
using ErrorOr;
using LanriNor.Mobile.Client.Application.Dtos.Logistics;
using LanriNor.Mobile.Client.Application.Http;
using LanriNor.Mobile.Client.Application.Http.Logistics;
using LanriNor.Mobile.Client.Application.Http.OData;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Client.Application.Features.RemoteApis;

public interface ILogisticsApi
{
    /// <summary>
    /// Cost centers come back as Account entities; request defaults to null, so a call with no
    /// OData options at all is allowed.
    /// </summary>
    Task<ErrorOr<ODataResponse<Account>>> GetCostCentersAsync(ODataRequest? request = null,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// The options here are an ODataQueryRequest, a different type from the list call's
    /// ODataRequest, so a list request object cannot be passed to a single-item fetch.
    /// </summary>
    Task<ErrorOr<Account>> GetCostCenterAsync(int id, ODataQueryRequest? request = null,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// The new id is an int?, so a successful result can still hold null; check both IsError and
    /// the value before using it as an id.
    /// </summary>
    Task<ErrorOr<int?>> CreateCostCenterAsync(CostCenterRequest request,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Success is the ErrorOr marker with no data, so the error state is the only information the
    /// caller gets back.
    /// </summary>
    Task<ErrorOr<Success>> UpdateCostCenterAsync(int id, CostCenterRequest request,
        CancellationToken cancellationToken = default);

    Task<ErrorOr<Success>> DeleteCostCenterAsync(int id, CancellationToken cancellationToken = default);

    /// <summary>
    /// Cost center types are AccountType entities, fetched by list or by id like the cost centers
    /// themselves.
    /// </summary>
    Task<ErrorOr<ODataResponse<AccountType>>> GetCostCenterTypesAsync(ODataRequest? request = null,
        CancellationToken cancellationToken = default);

    Task<ErrorOr<AccountType>> GetCostCenterTypeAsync(int id, ODataQueryRequest? request = null,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Takes no id and returns nothing, so it cannot target a single cost center and cannot report
    /// failure.
    /// </summary>
    void InvalidateCostCenterCache();


    /// <summary>
    /// The list overload has only optional parameters, so GetActionTypesAsync() with no arguments
    /// binds here, while an int first argument selects the single-item overload below.
    /// </summary>
    Task<ErrorOr<ODataResponse<ActionType>>> GetActionTypesAsync(ODataRequest? request = null,
        CancellationToken cancellationToken = default);

    Task<ErrorOr<ActionType>> GetActionTypesAsync(int id, ODataQueryRequest? request = null,
        CancellationToken cancellationToken = default);

    void InvalidateActionTypeCache();

    /// <summary>
    /// Suppliers are returned as Address entities, in both the list and the by-id overload.
    /// </summary>
    Task<ErrorOr<ODataResponse<Address>>> GetSuppliersAsync(ODataRequest? request = null,
        CancellationToken cancellationToken = default);

    Task<ErrorOr<Address>> GetSuppliersAsync(int id, ODataQueryRequest? request = null,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// As with cost centers, the created supplier id is int? and may be null on success.
    /// </summary>
    Task<ErrorOr<int?>> CreateSupplierAsync(SupplierRequest request,
        CancellationToken cancellationToken = default);

    Task<ErrorOr<Success>> UpdateSupplierAsync(int id, SupplierRequest request,
        CancellationToken cancellationToken = default);

    Task<ErrorOr<Success>> DeleteSupplierAsync(int id, CancellationToken cancellationToken = default);

    void InvalidateSupplierCache();

    /// <summary>
    /// Transactions are RoleActionAccount entities; create, update, delete and invalidate follow
    /// the same pattern as suppliers.
    /// </summary>
    Task<ErrorOr<ODataResponse<RoleActionAccount>>> GetTransactionsAsync(ODataRequest? request = null,
        CancellationToken cancellationToken = default);

    Task<ErrorOr<RoleActionAccount>> GetTransactionsAsync(int id, ODataQueryRequest? request = null,
        CancellationToken cancellationToken = default);

    Task<ErrorOr<int?>> CreateTransactionAsync(TransactionRequest request,
        CancellationToken cancellationToken = default);

    Task<ErrorOr<Success>> UpdateTransactionAsync(int id, TransactionRequest request,
        CancellationToken cancellationToken = default);

    Task<ErrorOr<Success>> DeleteTransactionAsync(int id, CancellationToken cancellationToken = default);

    void InvalidateTransactionCache();

    /// <summary>
    /// Transaction types use the same ActionType entity as GetActionTypesAsync but a separate call,
    /// and this group has no Invalidate method.
    /// </summary>
    Task<ErrorOr<ODataResponse<ActionType>>> GetTransactionTypesAsync(ODataRequest? request = null,
        CancellationToken cancellationToken = default);

    Task<ErrorOr<ActionType>> GetTransactionTypesAsync(int id, ODataQueryRequest? request = null,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Filtered by both site number and part id, with OData options applied on top.
    /// </summary>
    Task<ErrorOr<ODataResponse<SitePart>>> GetSitePartsAsync(int siteNr, int partId, ODataRequest? request = null,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Same entity as GetSitePartsAsync, but with no site number, so it covers every site for the
    /// given part.
    /// </summary>
    Task<ErrorOr<ODataResponse<SitePart>>> GetAllSitePartsAsync(int partId, ODataRequest? request = null,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Returns int?, so success without a number is possible; GetSitePartsOrderedAsync is the
    /// many-parts form for one site.
    /// </summary>
    Task<ErrorOr<int?>> GetSitePartOrderedAsync(int siteNr, int partId,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Takes a sequence of part ids for a single site and returns a sequence of PartOrderedDto
    /// instead of one int?.
    /// </summary>
    Task<ErrorOr<IEnumerable<PartOrderedDto>>> GetSitePartsOrderedAsync(int siteNr, IEnumerable<int> partIds,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Keyed by accountNr rather than siteNr, unlike the other site part calls.
    /// </summary>
    Task<ErrorOr<IEnumerable<PartAvailableDto>>> GetSitePartAvailableAsync(int accountNr, IEnumerable<int> partIds,
        CancellationToken cancellationToken = default);

    Task<ErrorOr<SitePartSummaryDto>> GetSitePartSummaryAsync(int siteNr, int partId,
        CancellationToken cancellationToken = default);

    // Analysis methods
    Task<ErrorOr<LabelData<float>>> GetWearPartsExpenseAsync(LogisticsAnalysisRequest request,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Two overloads: this one uses only the analysis request, and the other adds a leading int
    /// partId to narrow the expenses to one part.
    /// </summary>
    Task<ErrorOr<LabelData<float>>> GetExpensePerMonthAsync(LogisticsAnalysisRequest request,
        CancellationToken cancellationToken = default);

    Task<ErrorOr<LabelData<float>>> GetExpensePerMonthAsync(int partId, LogisticsAnalysisRequest request,
        CancellationToken cancellationToken = default);

    Task<ErrorOr<LabelData<float>>> GetExpensePerPartAsync(LogisticsAnalysisRequest request,
        CancellationToken cancellationToken = default);

    Task<ErrorOr<LabelData<float>>> GetExpensesPerAccountAsync(LogisticsAnalysisRequest request,
        CancellationToken cancellationToken = default);

    Task<ErrorOr<LabelData<float>>> GetExpensesPerUserAsync(LogisticsAnalysisRequest request,
        CancellationToken cancellationToken = default);

    Task<ErrorOr<LabelData<float>>> GetTopBookingPartsAsync(LogisticsAnalysisRequest request,
        CancellationToken cancellationToken = default);

    Task<ErrorOr<LabelData<float>>> GetTopSuppliersPriceAsync(LogisticsAnalysisRequest request,
        CancellationToken cancellationToken = default);

    Task<ErrorOr<LabelData<float>>> GetTopPartsStockPriceWZGAsync(LogisticsAnalysisRequest request,
        CancellationToken cancellationToken = default);

    Task<ErrorOr<LabelData<float>>> GetTopPartsStockPriceByMaskAsync(LogisticsAnalysisRequest request,
        CancellationToken cancellationToken = default);

    Task<ErrorOr<LabelData<float>>> GetSitePartMinStockAsync(LogisticsAnalysisRequest request,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Unlike the other analysis calls, this one returns TransactionItem rows in an ICollection
    /// rather than LabelData&lt;float&gt; chart data.
    /// </summary>
    Task<ErrorOr<ICollection<TransactionItem>>> GetTransactionsExpenseDetailAsync(LogisticsAnalysisRequest request,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// The account number comes first and the shared analysis request second.
    /// </summary>
    Task<ErrorOr<LabelData<float>>> GetTransactionExpenseByAccountAsync(int accountNumber,
        LogisticsAnalysisRequest request, CancellationToken cancellationToken = default);


    /// <summary>
    /// Action is qualified with its namespace because, with System also in scope for Task and
    /// CancellationToken, the bare name would be ambiguous with System.Action; the ActionsRequest
    /// filter is required and the OData options are optional.
    /// </summary>
    Task<ErrorOr<ODataResponse<Shared.Domain.Entities.Data.Action>>> GetActionsAsync(ActionsRequest actionRequest,
        ODataRequest? request = null,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// The result type is written relative to the Application namespace, as
    /// Dtos.TransactionResultDto.
    /// </summary>
    Task<ErrorOr<Dtos.TransactionResultDto>> DoTransactionAsync(UnValidatedActionRequest request,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Batch form: the whole sequence of requests yields a single TransactionResultDto, not one
    /// result per request.
    /// </summary>
    Task<ErrorOr<Dtos.TransactionResultDto>> DoTransactionsAsync(IEnumerable<UnValidatedActionRequest> request,
        CancellationToken cancellationToken = default);
}
