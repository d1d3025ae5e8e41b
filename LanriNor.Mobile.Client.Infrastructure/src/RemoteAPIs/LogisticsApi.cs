/*
 * Wraps the logistics endpoints of a remote HTTP API for the mobile client. Each method builds a
 * URI with Flurl, starting from GetUrl on a controller name. It then adds OData options or a
 * custom query string through extension methods and hands the URI to the shared ApiHttpService,
 * returning its ErrorOr result unchanged. Reads of cost centers, action types, suppliers,
 * transactions and transaction types attach a cache query parameter taken from GetCacheEntry for a
 * per-resource key. The cost center, supplier and transaction create, update and delete methods
 * first call InvalidateCacheEntry on that key, and the public Invalidate…Cache methods drop the
 * same keys without a request.
 */
using ErrorOr;
using Flurl;
using LanriNor.Mobile.Client.Application.Dtos;
using LanriNor.Mobile.Client.Application.Dtos.Logistics;
using LanriNor.Mobile.Client.Application.Features.RemoteApis;
using LanriNor.Mobile.Client.Application.Http;
using LanriNor.Mobile.Client.Application.Http.Logistics;
using LanriNor.Mobile.Client.Application.Http.OData;
using LanriNor.Mobile.Client.Infrastructure.Extensions;
using LanriNor.Mobile.Client.Infrastructure.Http;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Client.Infrastructure.RemoteAPIs;
/// <summary>
/// Implements ILogisticsApi; ApiHttpService, GetUrl, CacheQueryParamName, GetCacheEntry and
/// InvalidateCacheEntry are not declared here and are reached through RemoteApiBase, which receives
/// the IApiHttpService in the constructor.
/// </summary>
internal class LogisticsApi : RemoteApiBase, ILogisticsApi
{
	/// <summary>
	/// Controller names are passed to GetUrl as the first part of each route; some of them, such as
	/// Suppliers and Transactions, are also reused below as inner path segments under the Logistics
	/// controller.
	/// </summary>
	private const string CostCentersControllerName = "CostCenters";
	private const string CostCenterTypesControllerName = "CostCenterTypes";
	private const string SuppliersControllerName = "Suppliers";
	private const string TransactionsControllerName = "Transactions";
	private const string TransactionTypesControllerName = "TransactionTypes";
	private const string LogisticsControllerName = "Logistics";
    private const string ActionsControllerName = "Actions";
	/// <summary>
	/// Cache keys are handed to GetCacheEntry and InvalidateCacheEntry; the same key must be used
	/// on the read side and the write side, or writes would not affect the parameter that reads
	/// send.
	/// </summary>
	private static string CostCenterCacheId = "LogisticsApi_CostCenterCacheId";
	/// <summary>
	/// Path segment literals for the Logistics controller routes; changing one changes the route of
	/// every method that uses it.
	/// </summary>
	private const string SitePart = "SitePart";
	private const string Part = "Part";
	private const string Analysis = "Analysis";
	private const string Parts = "Parts";
	private const string Expenses = "Expenses";
	private const string SiteParts = "SiteParts";
	private const string Values = "Values";
	private const string WearParts = "WearParts";
	private const string Months = "Months";
	private const string Account = "Account";
	private const string Ordered = "Ordered";
	private static string SupplierCacheId = "LogisticsApi_SupplierCacheId";
	private static string TransactionsCacheId = "LogisticsApi_TransactionsCacheId";
	private static string ActionTypesCacheId = "LogisticsApi_ActionTypesCacheId";
	private const string ActionTypes = "ActionTypes";

	public LogisticsApi(IApiHttpService apiHttpService) : base(apiHttpService)
	{
	}

	#region CostCenter

	/// <summary>
	/// Builds CostCenters plus OData options, then appends the cache parameter; Flurl's
	/// NullValueHandling.Ignore leaves the parameter out entirely when GetCacheEntry returns null
	/// instead of sending an empty value.
	/// </summary>
	public async Task<ErrorOr<ODataResponse<Account>>> GetCostCentersAsync(ODataRequest? request = null, CancellationToken cancellationToken = default)
	{
		var uri = GetUrl(CostCentersControllerName)
			.AddOData(request)
			.AppendQueryParam(CacheQueryParamName, GetCacheEntry(CostCenterCacheId), NullValueHandling.Ignore)
			.ToUri();

		return await ApiHttpService.GetAsync<ODataResponse<Account>>(uri, cancellationToken);
	}

	/// <summary>
	/// The id goes into the path before the OData options, so id 42 yields CostCenters/42 followed
	/// by the query string; it shares the list's cache key, so one invalidation affects both.
	/// </summary>
	public async Task<ErrorOr<Account>> GetCostCenterAsync(int id, ODataQueryRequest? request = null, CancellationToken cancellationToken = default)
	{
		var uri = GetUrl(CostCentersControllerName)
			.AppendPathSegment(id)
			.AddOData(request)
			.AppendQueryParam(CacheQueryParamName, GetCacheEntry(CostCenterCacheId), NullValueHandling.Ignore)
			.ToUri();

		return await ApiHttpService.GetAsync<Account>(uri, cancellationToken);
	}

	/// <summary>
	/// The cache entry is invalidated before the URI is built and the POST is sent, so it is
	/// dropped even when the server call then fails or is cancelled. The new id comes back as an
	/// int?.
	/// </summary>
	public async Task<ErrorOr<int?>> CreateCostCenterAsync(CostCenterRequest request, CancellationToken cancellationToken = default)
	{
		InvalidateCacheEntry(CostCenterCacheId);

		var uri = GetUrl(CostCentersControllerName).ToUri();
		return await ApiHttpService.PostAsync<CostCenterRequest, int?>(uri, request, cancellationToken);
	}

	/// <summary>
	/// Same ordering as create: invalidate first, then PUT to CostCenters/{id}; the
	/// ErrorOr&lt;Success&gt; is passed through from ApiHttpService.
	/// </summary>
	public async Task<ErrorOr<Success>> UpdateCostCenterAsync(int id, CostCenterRequest request, CancellationToken cancellationToken = default)
	{
		InvalidateCacheEntry(CostCenterCacheId);

		var uri = GetUrl(CostCentersControllerName).AppendPathSegment(id).ToUri();
		return await ApiHttpService.PutAsync<CostCenterRequest, Success>(uri, request, cancellationToken);
	}

	/// <summary>
	/// Invalidates, then issues DELETE to CostCenters/{id} with no body.
	/// </summary>
	public async Task<ErrorOr<Success>> DeleteCostCenterAsync(int id, CancellationToken cancellationToken = default)
	{
		InvalidateCacheEntry(CostCenterCacheId);

		var uri = GetUrl(CostCentersControllerName).AppendPathSegment(id).ToUri();
		return await ApiHttpService.DeleteAsync<Success>(uri, cancellationToken);
	}
	#endregion

	#region CostCenterType
	/// <summary>
	/// Cost center types send no cache parameter, so neither the cost center writes nor
	/// InvalidateCostCenterCache changes these URLs.
	/// </summary>
	public async Task<ErrorOr<ODataResponse<AccountType>>> GetCostCenterTypesAsync(ODataRequest? request = null, CancellationToken cancellationToken = default)
	{
		var uri = GetUrl(CostCenterTypesControllerName)
			.AddOData(request)
			.ToUri();

		return await ApiHttpService.GetAsync<ODataResponse<AccountType>>(uri, cancellationToken);
	}

	/// <summary>
	/// Single cost center type by id, built as CostCenterTypes/{id} plus OData query options, again
	/// without a cache parameter.
	/// </summary>
	public async Task<ErrorOr<AccountType>> GetCostCenterTypeAsync(int id, ODataQueryRequest? request = null, CancellationToken cancellationToken = default)
	{
		var uri = GetUrl(CostCenterTypesControllerName)
			.AppendPathSegment(id)
			.AddOData(request)
			.ToUri();

		return await ApiHttpService.GetAsync<AccountType>(uri, cancellationToken);
	}

	/// <summary>
	/// Lets callers drop the cost center cache key without sending a request, for example after a
	/// change made elsewhere.
	/// </summary>
	public void InvalidateCostCenterCache()
	{
		InvalidateCacheEntry(CostCenterCacheId);
	}
	#endregion

	#region ActionType
	/// <summary>
	/// The route starts with the ActionTypes segment constant rather than a …ControllerName
	/// constant, and is keyed on ActionTypesCacheId, which no write method in this class
	/// invalidates.
	/// </summary>
	public async Task<ErrorOr<ODataResponse<ActionType>>> GetActionTypesAsync(ODataRequest? request = null, CancellationToken cancellationToken = default)
	{
		var uri = GetUrl(ActionTypes)
			.AddOData(request)
			.AppendQueryParam(CacheQueryParamName, GetCacheEntry(ActionTypesCacheId), NullValueHandling.Ignore)
			.ToUri();

		return await ApiHttpService.GetAsync<ODataResponse<ActionType>>(uri, cancellationToken);
	}

	/// <summary>
	/// Same name as the list method, overloaded by the id parameter; returns one ActionType from
	/// ActionTypes/{id}.
	/// </summary>
	public async Task<ErrorOr<ActionType>> GetActionTypesAsync(int id, ODataQueryRequest? request = null, CancellationToken cancellationToken = default)
	{
		var uri = GetUrl(ActionTypes)
			.AppendPathSegment(id)
			.AddOData(request)
			.AppendQueryParam(CacheQueryParamName, GetCacheEntry(ActionTypesCacheId), NullValueHandling.Ignore)
			.ToUri();

		return await ApiHttpService.GetAsync<ActionType>(uri, cancellationToken);
	}

	/// <summary>
	/// The only call in this class that invalidates ActionTypesCacheId.
	/// </summary>
	public void InvalidateActionTypeCache()
	{
		InvalidateCacheEntry(ActionTypesCacheId);
	}
	#endregion

	#region Supplier

	/// <summary>
	/// Suppliers are deserialized as Address records; the cache parameter follows the same
	/// null-omitting rule as cost centers.
	/// </summary>
	public async Task<ErrorOr<ODataResponse<Address>>> GetSuppliersAsync(ODataRequest? request = null, CancellationToken cancellationToken = default)
	{
		var uri = GetUrl(SuppliersControllerName)
			.AddOData(request)
			.AppendQueryParam(CacheQueryParamName, GetCacheEntry(SupplierCacheId), NullValueHandling.Ignore)
			.ToUri();

		return await ApiHttpService.GetAsync<ODataResponse<Address>>(uri, cancellationToken);
	}

	/// <summary>
	/// Overload by id: Suppliers/{id} plus OData query options, returning a single Address under
	/// the shared supplier key.
	/// </summary>
	public async Task<ErrorOr<Address>> GetSuppliersAsync(int id, ODataQueryRequest? request = null, CancellationToken cancellationToken = default)
	{
		var uri = GetUrl(SuppliersControllerName)
			.AppendPathSegment(id)
			.AddOData(request)
			.AppendQueryParam(CacheQueryParamName, GetCacheEntry(SupplierCacheId), NullValueHandling.Ignore)
			.ToUri();

		return await ApiHttpService.GetAsync<Address>(uri, cancellationToken);
	}

	/// <summary>
	/// Invalidates SupplierCacheId before posting; the created id is returned as int?.
	/// </summary>
	public async Task<ErrorOr<int?>> CreateSupplierAsync(SupplierRequest request, CancellationToken cancellationToken = default)
	{
		InvalidateCacheEntry(SupplierCacheId);

		var uri = GetUrl(SuppliersControllerName).ToUri();
		return await ApiHttpService.PostAsync<SupplierRequest, int?>(uri, request, cancellationToken);
	}

	/// <summary>
	/// Invalidate first, then PUT to Suppliers/{id}.
	/// </summary>
	public async Task<ErrorOr<Success>> UpdateSupplierAsync(int id, SupplierRequest request, CancellationToken cancellationToken = default)
	{
		InvalidateCacheEntry(SupplierCacheId);

		var uri = GetUrl(SuppliersControllerName).AppendPathSegment(id).ToUri();
		return await ApiHttpService.PutAsync<SupplierRequest, Success>(uri, request, cancellationToken);
	}

	/// <summary>
	/// Invalidate first, then DELETE Suppliers/{id}.
	/// </summary>
	public async Task<ErrorOr<Success>> DeleteSupplierAsync(int id, CancellationToken cancellationToken = default)
	{
		InvalidateCacheEntry(SupplierCacheId);

		var uri = GetUrl(SuppliersControllerName).AppendPathSegment(id).ToUri();
		return await ApiHttpService.DeleteAsync<Success>(uri, cancellationToken);
	}

	public void InvalidateSupplierCache()
	{
		InvalidateCacheEntry(SupplierCacheId);
	}
	#endregion

	#region Transaction
	/// <summary>
	/// Transactions are deserialized as RoleActionAccount; the list and the by-id overload below
	/// both use TransactionsCacheId.
	/// </summary>
	public async Task<ErrorOr<ODataResponse<RoleActionAccount>>> GetTransactionsAsync(ODataRequest? request = null, CancellationToken cancellationToken = default)
	{
		var uri = GetUrl(TransactionsControllerName)
			.AddOData(request)
			.AppendQueryParam(CacheQueryParamName, GetCacheEntry(TransactionsCacheId), NullValueHandling.Ignore)
			.ToUri();

		return await ApiHttpService.GetAsync<ODataResponse<RoleActionAccount>>(uri, cancellationToken);
	}

	/// <summary>
	/// Overload by id: Transactions/{id} plus OData query options.
	/// </summary>
	public async Task<ErrorOr<RoleActionAccount>> GetTransactionsAsync(int id, ODataQueryRequest? request = null, CancellationToken cancellationToken = default)
	{
		var uri = GetUrl(TransactionsControllerName)
			.AppendPathSegment(id)
			.AddOData(request)
			.AppendQueryParam(CacheQueryParamName, GetCacheEntry(TransactionsCacheId), NullValueHandling.Ignore)
			.ToUri();

		return await ApiHttpService.GetAsync<RoleActionAccount>(uri, cancellationToken);
	}

	/// <summary>
	/// Invalidates TransactionsCacheId before posting, which also affects the transaction type
	/// reads that share this key.
	/// </summary>
	public async Task<ErrorOr<int?>> CreateTransactionAsync(TransactionRequest request, CancellationToken cancellationToken = default)
	{
		InvalidateCacheEntry(TransactionsCacheId);

		var uri = GetUrl(TransactionsControllerName).ToUri();
		return await ApiHttpService.PostAsync<TransactionRequest, int?>(uri, request, cancellationToken);
	}

	/// <summary>
	/// Invalidate first, then PUT to Transactions/{id}.
	/// </summary>
	public async Task<ErrorOr<Success>> UpdateTransactionAsync(int id, TransactionRequest request, CancellationToken cancellationToken = default)
	{
		InvalidateCacheEntry(TransactionsCacheId);

		var uri = GetUrl(TransactionsControllerName).AppendPathSegment(id).ToUri();
		return await ApiHttpService.PutAsync<TransactionRequest, Success>(uri, request, cancellationToken);
	}

	/// <summary>
	/// Invalidate first, then DELETE Transactions/{id}.
	/// </summary>
	public async Task<ErrorOr<Success>> DeleteTransactionAsync(int id, CancellationToken cancellationToken = default)
	{
		InvalidateCacheEntry(TransactionsCacheId);

		var uri = GetUrl(TransactionsControllerName).AppendPathSegment(id).ToUri();
		return await ApiHttpService.DeleteAsync<Success>(uri, cancellationToken);
	}

	/// <summary>
	/// Drops the key used by both the transaction and transaction type reads.
	/// </summary>
	public void InvalidateTransactionCache()
	{
		InvalidateCacheEntry(TransactionsCacheId);
	}
	#endregion

	#region TransactionType
	/// <summary>
	/// TransactionTypes reads use TransactionsCacheId, not a key of their own, so transaction
	/// writes and InvalidateTransactionCache change their cache parameter as well.
	/// </summary>
	public async Task<ErrorOr<ODataResponse<ActionType>>> GetTransactionTypesAsync(ODataRequest? request = null, CancellationToken cancellationToken = default)
	{
		var uri = GetUrl(TransactionTypesControllerName)
			.AddOData(request)
			.AppendQueryParam(CacheQueryParamName, GetCacheEntry(TransactionsCacheId), NullValueHandling.Ignore)
			.ToUri();

		return await ApiHttpService.GetAsync<ODataResponse<ActionType>>(uri, cancellationToken);
	}

	/// <summary>
	/// Overload by id: TransactionTypes/{id}, with the same shared cache key.
	/// </summary>
	public async Task<ErrorOr<ActionType>> GetTransactionTypesAsync(int id, ODataQueryRequest? request = null, CancellationToken cancellationToken = default)
	{
		var uri = GetUrl(TransactionTypesControllerName)
			.AppendPathSegment(id)
			.AddOData(request)
			.AppendQueryParam(CacheQueryParamName, GetCacheEntry(TransactionsCacheId), NullValueHandling.Ignore)
			.ToUri();

		return await ApiHttpService.GetAsync<ActionType>(uri, cancellationToken);
	}
	#endregion

	/// <summary>
	/// Path for site 3 and part 17 is Logistics/SitePart/3/Part/17 after the GetUrl base; the
	/// integers become path segments through Flurl, and no cache parameter is sent.
	/// </summary>
	public async Task<ErrorOr<ODataResponse<SitePart>>> GetSitePartsAsync(int siteNr, int partId, ODataRequest? request = null, CancellationToken cancellationToken = default)
	{
		var uri = GetUrl(LogisticsControllerName)
			.AppendPathSegments(SitePart, siteNr, Part, partId)
			.AddOData(request)
			.ToUri();

		return await ApiHttpService.GetAsync<ODataResponse<SitePart>>(uri, cancellationToken);
	}

	/// <summary>
	/// Omits the site number, giving Logistics/SitePart/Part/{partId}, so the server is asked for
	/// the part across sites.
	/// </summary>
	public async Task<ErrorOr<ODataResponse<SitePart>>> GetAllSitePartsAsync(int partId, ODataRequest? request = null, CancellationToken cancellationToken = default)
	{
		var uri = GetUrl(LogisticsControllerName)
			.AppendPathSegments(SitePart, Part, partId)
			.AddOData(request)
			.ToUri();

		return await ApiHttpService.GetAsync<ODataResponse<SitePart>>(uri, cancellationToken);
	}

	/// <summary>
	/// Appends Ordered to the single site-part route and expects a bare nullable integer back.
	/// </summary>
	public async Task<ErrorOr<int?>> GetSitePartOrderedAsync(int siteNr, int partId, CancellationToken cancellationToken = default)
	{
		var uri = GetUrl(LogisticsControllerName)
			.AppendPathSegments(SitePart, siteNr, Part, partId, Ordered)
			.ToUri();

		return await ApiHttpService.GetAsync<int?>(uri, cancellationToken);
	}

	/// <summary>
	/// Batch form: only the site number is in the path (Logistics/SitePart/{siteNr}/Ordered), and
	/// the part ids are carried in the query string built by AppendSitePartsQueryUriString.
	/// </summary>
	public async Task<ErrorOr<IEnumerable<PartOrderedDto>>> GetSitePartsOrderedAsync(int siteNr, IEnumerable<int> partIds, CancellationToken cancellationToken = default)
	{
		var uri = GetUrl(LogisticsControllerName)
			.AppendPathSegments(SitePart, siteNr, Ordered)
			.AppendSitePartsQueryUriString(partIds)
			.ToUri();

		return await ApiHttpService.GetAsync<IEnumerable<PartOrderedDto>>(uri, cancellationToken);
	}

	/// <summary>
	/// Uses the Account segment with an account number and the literal Available, reusing the same
	/// part-id query builder as the ordered batch.
	/// </summary>
	public async Task<ErrorOr<IEnumerable<PartAvailableDto>>> GetSitePartAvailableAsync(int accountNr, IEnumerable<int> partIds, CancellationToken cancellationToken = default)
	{
		var uri = GetUrl(LogisticsControllerName)
			.AppendPathSegments(Account, accountNr, "Available")
			.AppendSitePartsQueryUriString(partIds)
			.ToUri();

		return await ApiHttpService.GetAsync<IEnumerable<PartAvailableDto>>(uri, cancellationToken);
	}

	/// <summary>
	/// Adds a Summary segment to the site/part route and returns one SitePartSummaryDto.
	/// </summary>
	public async Task<ErrorOr<SitePartSummaryDto>> GetSitePartSummaryAsync(int siteNr, int partId, CancellationToken cancellationToken = default)
	{
		var uri = GetUrl(LogisticsControllerName)
			.AppendPathSegments(SitePart, siteNr, Part, partId, "Summary")
			.ToUri();

		return await ApiHttpService.GetAsync<SitePartSummaryDto>(uri, cancellationToken);
	}

	/// <summary>
	/// Analysis methods share one pattern: a fixed segment path under Logistics/Analysis, filters
	/// serialized by AppendLogisticsAnalysisQueryUriString, and a LabelData&lt;float&gt; result;
	/// here Analysis/Months/WearParts/Expenses.
	/// </summary>
	public async Task<ErrorOr<LabelData<float>>> GetWearPartsExpenseAsync(LogisticsAnalysisRequest request, CancellationToken cancellationToken = default)
	{
		var uri = GetUrl(LogisticsControllerName)
			.AppendPathSegments(Analysis, Months, WearParts, Expenses)
			.AppendLogisticsAnalysisQueryUriString(request)
			.ToUri();

		return await ApiHttpService.GetAsync<LabelData<float>>(uri, cancellationToken);
	}

	/// <summary>
	/// Monthly expenses over all parts: Analysis/Months/Parts/Expenses.
	/// </summary>
	public async Task<ErrorOr<LabelData<float>>> GetExpensePerMonthAsync(LogisticsAnalysisRequest request, CancellationToken cancellationToken = default)
	{
		var uri = GetUrl(LogisticsControllerName)
			.AppendPathSegments(Analysis, Months, Parts, Expenses)
			.AppendLogisticsAnalysisQueryUriString(request)
			.ToUri();

		return await ApiHttpService.GetAsync<LabelData<float>>(uri, cancellationToken);
	}

	/// <summary>
	/// The partId overload puts the id between Parts and Expenses, so part 17 gives
	/// Analysis/Months/Parts/17/Expenses.
	/// </summary>
	public async Task<ErrorOr<LabelData<float>>> GetExpensePerMonthAsync(int partId, LogisticsAnalysisRequest request, CancellationToken cancellationToken = default)
	{
		var uri = GetUrl(LogisticsControllerName)
			.AppendPathSegments(Analysis, Months, Parts, partId, Expenses)
			.AppendLogisticsAnalysisQueryUriString(request)
			.ToUri();

		return await ApiHttpService.GetAsync<LabelData<float>>(uri, cancellationToken);
	}

	/// <summary>
	/// Expenses per part, without the Months segment: Analysis/Parts/Expenses.
	/// </summary>
	public async Task<ErrorOr<LabelData<float>>> GetExpensePerPartAsync(LogisticsAnalysisRequest request, CancellationToken cancellationToken = default)
	{
		var uri = GetUrl(LogisticsControllerName)
			.AppendPathSegments(Analysis, Parts, Expenses)
			.AppendLogisticsAnalysisQueryUriString(request)
			.ToUri();

		return await ApiHttpService.GetAsync<LabelData<float>>(uri, cancellationToken);
	}

	/// <summary>
	/// Groups wear-part expenses by account, using the literal Accounts segment.
	/// </summary>
	public async Task<ErrorOr<LabelData<float>>> GetExpensesPerAccountAsync(LogisticsAnalysisRequest request, CancellationToken cancellationToken = default)
	{
		var uri = GetUrl(LogisticsControllerName)
			.AppendPathSegments(Analysis, "Accounts", WearParts, Expenses)
			.AppendLogisticsAnalysisQueryUriString(request)
			.ToUri();

		return await ApiHttpService.GetAsync<LabelData<float>>(uri, cancellationToken);
	}

	/// <summary>
	/// Same shape as the account grouping, with Users in place of Accounts.
	/// </summary>
	public async Task<ErrorOr<LabelData<float>>> GetExpensesPerUserAsync(LogisticsAnalysisRequest request, CancellationToken cancellationToken = default)
	{
		var uri = GetUrl(LogisticsControllerName)
			.AppendPathSegments(Analysis, "Users", WearParts, Expenses)
			.AppendLogisticsAnalysisQueryUriString(request)
			.ToUri();

		return await ApiHttpService.GetAsync<LabelData<float>>(uri, cancellationToken);
	}

	/// <summary>
	/// Analysis/Bookings/Expenses with the shared analysis query.
	/// </summary>
	public async Task<ErrorOr<LabelData<float>>> GetTopBookingPartsAsync(LogisticsAnalysisRequest request, CancellationToken cancellationToken = default)
	{
		var uri = GetUrl(LogisticsControllerName)
			.AppendPathSegments(Analysis, "Bookings", Expenses)
			.AppendLogisticsAnalysisQueryUriString(request)
			.ToUri();

		return await ApiHttpService.GetAsync<LabelData<float>>(uri, cancellationToken);
	}

	/// <summary>
	/// Reuses SuppliersControllerName as an inner segment, giving Analysis/Suppliers/Expenses under
	/// the Logistics controller, not the Suppliers controller.
	/// </summary>
	public async Task<ErrorOr<LabelData<float>>> GetTopSuppliersPriceAsync(LogisticsAnalysisRequest request, CancellationToken cancellationToken = default)
	{
		var uri = GetUrl(LogisticsControllerName)
			.AppendPathSegments(Analysis, SuppliersControllerName, Expenses)
			.AppendLogisticsAnalysisQueryUriString(request)
			.ToUri();

		return await ApiHttpService.GetAsync<LabelData<float>>(uri, cancellationToken);
	}

	/// <summary>
	/// Stock values per part: Analysis/Parts/SiteParts/Values.
	/// </summary>
	public async Task<ErrorOr<LabelData<float>>> GetTopPartsStockPriceWZGAsync(LogisticsAnalysisRequest request, CancellationToken cancellationToken = default)
	{
		var uri = GetUrl(LogisticsControllerName)
			.AppendPathSegments(Analysis, Parts, SiteParts, Values)
			.AppendLogisticsAnalysisQueryUriString(request)
			.ToUri();

		return await ApiHttpService.GetAsync<LabelData<float>>(uri, cancellationToken);
	}

	/// <summary>
	/// Same as the per-part stock values, but grouped under the literal Masks segment.
	/// </summary>
	public async Task<ErrorOr<LabelData<float>>> GetTopPartsStockPriceByMaskAsync(LogisticsAnalysisRequest request, CancellationToken cancellationToken = default)
	{
		var uri = GetUrl(LogisticsControllerName)
			.AppendPathSegments(Analysis, "Masks", SiteParts, Values)
			.AppendLogisticsAnalysisQueryUriString(request)
			.ToUri();

		return await ApiHttpService.GetAsync<LabelData<float>>(uri, cancellationToken);
	}

	/// <summary>
	/// Analysis/Site/MinStock, built from two literal segments.
	/// </summary>
	public async Task<ErrorOr<LabelData<float>>> GetSitePartMinStockAsync(LogisticsAnalysisRequest request, CancellationToken cancellationToken = default)
	{
		var uri = GetUrl(LogisticsControllerName)
			.AppendPathSegments(Analysis, "Site", "MinStock")
			.AppendLogisticsAnalysisQueryUriString(request)
			.ToUri();

		return await ApiHttpService.GetAsync<LabelData<float>>(uri, cancellationToken);
	}

	/// <summary>
	/// Calls Logistics/Transactions, a different route from the Transactions controller above, and
	/// returns a collection of TransactionItem rather than chart data.
	/// </summary>
	public async Task<ErrorOr<ICollection<TransactionItem>>> GetTransactionsExpenseDetailAsync(LogisticsAnalysisRequest request, CancellationToken cancellationToken = default)
	{
		var uri = GetUrl(LogisticsControllerName)
			.AppendPathSegments(TransactionsControllerName)
			.AppendLogisticsAnalysisQueryUriString(request)
			.ToUri();

		return await ApiHttpService.GetAsync<ICollection<TransactionItem>>(uri, cancellationToken);
	}

	/// <summary>
	/// Puts the account number in the path (Account/{accountNumber}/TransactionAnalysis) and still
	/// applies the analysis filters in the query.
	/// </summary>
	public async Task<ErrorOr<LabelData<float>>> GetTransactionExpenseByAccountAsync(int accountNumber, LogisticsAnalysisRequest request, CancellationToken cancellationToken = default)
	{
		var uri = GetUrl(LogisticsControllerName)
			.AppendPathSegments(Account, accountNumber, "TransactionAnalysis")
			.AppendLogisticsAnalysisQueryUriString(request)
			.ToUri();


		return await ApiHttpService.GetAsync<LabelData<float>>(uri, cancellationToken);
	}

    #region Action
    /// <summary>
    /// Action is written fully qualified so the domain entity is meant, not another type named
    /// Action in scope; OData options are appended before the actions filter query.
    /// </summary>
    public async Task<ErrorOr<ODataResponse<Shared.Domain.Entities.Data.Action>>> GetActionsAsync(ActionsRequest actionRequest, ODataRequest? request = null, CancellationToken cancellationToken = default)
    {
        var uri = GetUrl(ActionsControllerName)
            .AddOData(request)
            .AppendActionsQueryUriString(actionRequest)
			.ToUri();

		return await ApiHttpService.GetAsync<ODataResponse<Shared.Domain.Entities.Data.Action>>(uri, cancellationToken);
	}

	/// <summary>
	/// Posts one action to Actions/transaction; no cache key is invalidated here, so cached
	/// transaction reads keep their current parameter unless InvalidateTransactionCache is called.
	/// </summary>
	public async Task<ErrorOr<TransactionResultDto>> DoTransactionAsync(UnValidatedActionRequest request, CancellationToken cancellationToken = default)
	{
		var uri = GetUrl(ActionsControllerName).AppendPathSegment("transaction").ToUri();

		return await ApiHttpService.PostAsync<UnValidatedActionRequest, TransactionResultDto>(uri, request, cancellationToken);
	}

	/// <summary>
	/// Posts the whole collection to the Actions root in a single request and gets back one
	/// TransactionResultDto for the batch, again without invalidating any cache key.
	/// </summary>
	public async Task<ErrorOr<TransactionResultDto>> DoTransactionsAsync(IEnumerable<UnValidatedActionRequest> request, CancellationToken cancellationToken = default)
	{
		var uri = GetUrl(ActionsControllerName).ToUri();

		return await ApiHttpService.PostAsync<IEnumerable<UnValidatedActionRequest>, TransactionResultDto>(uri, request, cancellationToken);
	}

	#endregion
}
