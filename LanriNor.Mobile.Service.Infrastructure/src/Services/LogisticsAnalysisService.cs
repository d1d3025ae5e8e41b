/*
 * Serves stock and expense analytics over logistics data. It has two kinds of method. Per-site
 * part lookups are written as EF Core LINQ over Actions, Accounts and SiteParts. Chart series are
 * written as raw SQL run through Dapper on the context's own connection. Each chart method hands a
 * factory to the base class's GetOrCreateAsync together with one of the key constants, and the
 * factory maps the Label and Data columns into a LabelData<float> of parallel value and label
 * sequences. The action-based queries keep parts with owner 0 inside an exclusive From/To window,
 * and @PriceOrAmount chooses between summed cost and summed quantity.
 */
using System.Globalization;
using ErrorOr;
using Microsoft.AspNetCore.OData.Query;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.AspNetCore.Http;
using LanriNor.Mobile.Service.Application.Dtos.Logistics;
using LanriNor.Mobile.Service.Application.Dtos.OData;
using LanriNor.Mobile.Shared.Domain.Entities.Data;
using LanriNor.Mobile.Service.Application.Dtos.LogisticsAnalysis;
using LanriNor.Mobile.Service.Application.Serialization;
using LanriNor.Mobile.Service.Application.Services;
using LanriNor.Mobile.Service.Infrastructure.Persistence;
using Dapper;
using Action = LanriNor.Mobile.Shared.Domain.Entities.Data.Action;
using AccountType = LanriNor.Mobile.Service.Infrastructure.Services.Logistics.AccountType;
using ActionState = LanriNor.Mobile.Service.Infrastructure.Services.Logistics.ActionState;
using LanriNor.Mobile.Service.Application.Repositories;

namespace LanriNor.Mobile.Service.Infrastructure.Services;

/// <summary>
/// Stateless apart from the injected context and repository; results are looked up or built through
/// GetOrCreateAsync inherited from ServiceBase, which also receives the cache, HTTP context
/// accessor and JSON serializer.
/// </summary>
internal class LogisticsAnalysisService : ServiceBase, ILogisticsAnalysisService
{
    /// <summary>
    /// Key names passed to GetOrCreateAsync, one per result kind, so that different analyses do not
    /// share entries.
    /// </summary>
    private const string CACHE_KEY_SITEPARTS = "SiteParts";
    private const string CACHE_KEY_WEARPARTS_EXPENSE = "WearPartsExpense";
    private const string CACHE_KEY_EXPENSE_PER_MONTH = "ExpensePerMonth";
    private const string CACHE_KEY_EXPENSE_PER_PART = "ExpensePerPart";
    private const string CACHE_KEY_EXPENSE_PER_ACCOUNT = "ExpensesPerAccount";
    private const string CACHE_KEY_EXPENSE_PER_USER = "ExpensesPerUser";
    private const string CACHE_KEY_TOP_BOOKING_PARTS = "TopBookingParts";
    private const string CACHE_KEY_TOP_SUPPLIERS_PRICE = "TopSuppliersPrice";
    private const string CACHE_KEY_TOP_PARTS_STOCK_PRICE_WZG = "TopPartsStockPriceWZG";
    private const string CACHE_KEY_TOP_PARTS_STOCK_PRICE_BY_MASK = "TopPartsStockPriceByMask";
    private const string CACHE_KEY_SITE_PART_MIN_STOCK = "SitePartMinStock";
    private const string CACHE_KEY_TRANSACTIONS_EXPENSE_DETAIL = "TransactionsExpenseDetail";
    private const string CACHE_KEY_TRANSACTION_EXPENSE_BY_ACCOUNT = "TransactionExpenseByAccount";

    /// <summary>
    /// Lower limit of SQL Server's datetime type, used as the From bound when the request gives
    /// none, so the SQL comparison still has a valid parameter.
    /// </summary>
    private static readonly DateTime SQLMinDate = DateTime.Parse("1/1/1753 12:00:00 AM", CultureInfo.InvariantCulture);
    /// <summary>
    /// Upper limit of SQL Server's datetime type, used as the To bound when the request gives none.
    /// </summary>
    private static readonly DateTime SQLMaxDate = DateTime.Parse("12/31/9999 11:59:59 PM", CultureInfo.InvariantCulture);

    /// <summary>
    /// Used both for LINQ queries and, through Database.GetDbConnection, as the connection Dapper
    /// runs the raw SQL on.
    /// </summary>
    private readonly WTDataDbContext _dbContext;
    /// <summary>
    /// Source of the site part rows that GetSitePartFromCacheAsync loads.
    /// </summary>
    private readonly ISitePartRepository _sitePartRepository;

    /// <summary>
    /// The logger, cache, accessor and serializer go only to the base class; this class keeps just
    /// the context and repository.
    /// </summary>
    public LogisticsAnalysisService(
        ILogger<LogisticsAnalysisService> logger,
        IMemoryCache cache,
        IHttpContextAccessor httpContextAccessor,
        IJsonSerialization jsonSerialization,
        WTDataDbContext dbContext,
        ISitePartRepository sitePartRepository) : base(logger, cache, httpContextAccessor, jsonSerialization)
    {
        _dbContext = dbContext;
        _sitePartRepository = sitePartRepository;
    }

    /// <summary>
    /// Loads the matching site parts through GetSitePartFromCacheAsync and, only on success,
    /// applies the OData filter, sort and paging to them in memory; an error from the load is
    /// passed through unchanged.
    /// </summary>
    public async Task<ErrorOr<ODataResult>> GetSitePartsAsync(
        ODataQueryOptions<SitePart> options,
        SitePartQueryDto request,
        CancellationToken cancellationToken = default) =>
        await GetSitePartFromCacheAsync(request, cancellationToken)
            .Then(siteParts => options.Query(siteParts.AsQueryable()));

    /// <summary>
    /// Sums Debit over actions of the requested part that are in ORDERED state, carry a commission
    /// number and go into an account of type IN. When SiteNr is null, every site counts; otherwise
    /// only accounts of that site do. Any exception becomes a General.Failure carrying the
    /// exception message.
    /// </summary>
    public ErrorOr<int> GetSitePartOrdered(SitePartQueryDto request)
    {
        try
        {
            // The join pairs each action with its destination account, so the account type and
            // site filters apply to where the goods are booked to.
            return
                _dbContext
                    .Actions
                    .Join(_dbContext.Accounts,
                        action => action.AccountNrTo,
                        account => account.Nr,
                        (action, account) => new { action, account })
                    .Where(x => x.action.PartId == request.PartId &&
                                x.action.State == ActionState.ORDERED &&
                                x.action.CommissionNr != null)
                    .Where(x => x.account.AccountTypeNr == AccountType.IN)
                    .Where(x => request.SiteNr == null || request.SiteNr.Value == x.account.SiteNr)
                    .Select(x => x.action)
                    .Sum(x => x.Debit);
        }
        catch (Exception ex)
        {
            return Error.Failure("General.Failure", ex.Message);
        }
    }

    /// <summary>
    /// Same filter as GetSitePartOrdered, but for a set of parts, with one summed Debit per part;
    /// for example, part 7 with debits 2 and 5 yields (7, 7). Parts with no matching action are
    /// absent from the result.
    /// </summary>
    public ErrorOr<IEnumerable<PartOrderedDto>> GetSitePartsOrdered(ICollection<int> partIds, int? siteNr = null)
    {
        try
        {
            // The projection to PartOrderedDto runs in SQL, while the GroupBy and Sum after
            // AsEnumerable run in memory; the sequence is wrapped without being materialized, so
            // the database query runs when the result is enumerated.
            return ErrorOrFactory.From(_dbContext
                    .Actions
                    .Join(_dbContext.Accounts,
                        action => action.AccountNrTo,
                        account => account.Nr,
                        (action, account) => new { action, account })
                    .Where(x => partIds.Contains(x.action.PartId) &&
                                x.action.State == ActionState.ORDERED &&
                                x.action.CommissionNr != null)
                    .Where(x => x.account.AccountTypeNr == AccountType.IN)
                    .Where(x => siteNr == null || siteNr.Value == x.account.SiteNr)
                    .Select(x => new PartOrderedDto(x.action.PartId, x.action.Debit))
                    .AsEnumerable()
                    .GroupBy(x => x.Id)
                    .Select(x => new PartOrderedDto(x.Key, x.Sum(y => y.Debit))));
        }
        catch (Exception ex)
        {
            return Error.Failure("General.Failure", ex.Message);
        }
    }

    /// <summary>
    /// Computes a signed quantity per part for one account. Actions leaving the account count
    /// negative and actions entering it count positive; for example, 10 in and 3 out gives 7.
    /// Results are ordered from lowest to highest value.
    /// </summary>
    public ErrorOr<IEnumerable<PartAvailableDto>> GetSitePartsAvailable(int accountNr, ICollection<int> partIds)
    {
        try
        {
            // Only uncommissioned actions in AVAILABLE or ORDERED state and commissioned actions
            // in ISSUED or ORDERED state take part in the balance.
            return ErrorOrFactory.From(_dbContext.Actions
                .Where(action => action.AccountNrFrom == accountNr || action.AccountNrTo == accountNr)
                .Where(action => partIds.Contains(action.PartId))
                .Where(action => (action.CommissionNr == null && (action.State == ActionState.AVAILABLE || action.State == ActionState.ORDERED)) ||
                                 (action.CommissionNr != null && (action.State == ActionState.ISSUED || action.State == ActionState.ORDERED)))
                .GroupBy(x => x.PartId)
                .AsEnumerable()
                .Select(x => new PartAvailableDto(x.Key, x.Sum(y => (y.Value * (y.AccountNrFrom == accountNr ? -1 : 1)))))
                .OrderBy(x => x.Value)
                .AsEnumerable());
        }
        catch (Exception ex)
        {
            return Error.Failure("General.Failure", ex.Message);
        }
    }

    /// <summary>
    /// Builds one summary for a part at a site: stock and place from the cached site part, the
    /// ordered quantity from GetSitePartOrdered, and the available quantity summed over all
    /// INTERNAL accounts of the site.
    /// </summary>
    public async Task<ErrorOr<SitePartSummaryDto>> GetSitePartSummaryAsync(
        SitePartQueryDto request,
        CancellationToken cancellationToken = default)
    {
        // An unknown site number yields a successful result whose value is null, not an error.
        if (await _dbContext.Sites.FirstOrDefaultAsync(x => x.Nr == request.SiteNr, cancellationToken) is null)
        {
            return (SitePartSummaryDto?)null;
        }

        // Stays null when the cache lookup returns an error or an empty list, which makes the
        // summary report stock 0 and no place.
        SitePart? sitePart = null;

        // ThenDo runs only on a successful result, so an error from the lookup is dropped here
        // rather than returned.
        await GetSitePartFromCacheAsync(request, cancellationToken)
              .ThenDo(siteParts => sitePart = siteParts.FirstOrDefault());

        // Unlike the lookup above, an error from the ordered sum ends the method and is returned
        // to the caller.
        var orderedResult = GetSitePartOrdered(request);
        if (orderedResult.IsError)
        {
            return orderedResult.Errors;
        }

        int ordered = orderedResult.Value;

        // Only accounts of type INTERNAL at the requested site contribute to the available
        // quantity.
        int[] accountNrs = await _dbContext.Accounts
            .Where(x => x.SiteNr == request.SiteNr && x.AccountTypeNr == AccountType.INTERNAL)
            .Select(x => x.Nr)
            .ToArrayAsync(cancellationToken);

        int available = 0;

        // Adds the signed balance of each account; for example, balances of 4 and -1 on two
        // accounts give 3.
        foreach (var accountNr in accountNrs)
        {
            // Called with a one-element part list, so each call yields at most one entry.
            var list = GetSitePartsAvailable(accountNr, [request.PartId]);
            available += list.Value.Sum(x => x.Value);
        }

        // Missing site part data falls back to stock 0 and a null place.
        return new SitePartSummaryDto(sitePart?.Stock ?? 0, sitePart?.Place, ordered, available);
    }

    /// <summary>
    /// Monthly series of wear-part expense for actions moving from an INTERNAL account to an
    /// account of type 2, covering the most recent Top months (10 by default), in chronological
    /// order.
    /// </summary>
    public async Task<ErrorOr<LabelData<float>>> GetWearPartsExpenseAsync(LogisticsAnalysisDto logisticsAnalysis, CancellationToken cancellationToken = default) =>
        await GetOrCreateAsync<LogisticsAnalysisDto, LabelData<float>>(
            CACHE_KEY_WEARPARTS_EXPENSE,
            async () =>
            {
                // DATEDIFF(MONTH, 0, date) counts months from SQL Server's base date, so every
                // action in the same calendar month shares one offset, and DATEADD turns the
                // offset back into that month's first day for the MM/yy label. The inner TOP with
                // ORDER BY MonthOffset DESC keeps the latest months, and the outer ORDER BY puts
                // them back in ascending order. With PriceOrAmount 1, an action of Value 3 and
                // Price 2.5 adds 7.5; with 0 it adds 3.
                string sql = """

                SELECT *
                FROM (
                	SELECT TOP (@Top) [MonthOffset], FORMAT(DATEADD(MONTH, [MonthOffset], 0), 'MM/yy') AS [Label], (SUM(Value * (CASE WHEN 1=@PriceOrAmount THEN [Price] ELSE 1 END))) AS [Data]
                	FROM (
                		SELECT [action].[Nr] AS [Nr], DATEDIFF(MONTH, 0, [action].[DateStart]) AS [MonthOffset], CAST([action].[Value] AS float) AS [Value], CAST([action].[Price] AS float) AS [Price]
                		FROM [Actions] AS [action]
                		INNER JOIN [Accounts] AS [fromAccount] ON [action].[AccountNrFrom] = [fromAccount].[Nr]
                		INNER JOIN [Accounts] AS [toAccount] ON [action].[AccountNrTo] = [toAccount].[Nr]
                		INNER JOIN [Parts] AS [part] ON [action].[PartID] = [part].[Id]
                		WHERE
                			[fromAccount].[AccountTypeNr] = @FromAccountNr AND
                			[toAccount].[AccountTypeNr] = @ToAccountNr AND
                			[part].[OwnerNr] = CAST(0 AS smallint) AND
                			[part].[WearPart] = @WearPart AND
                			[action].[DateStart] > @From AND
                			[action].[DateEnd] < @To
                	) AS [Data]
                	GROUP BY [MonthOffset]
                	ORDER BY [MonthOffset] DESC
                ) AS [Data]
                ORDER BY [MonthOffset]

                """;

                // Dapper maps the Label and Data columns by name onto LabelDataItem; the extra
                // MonthOffset column is not mapped.
                var data = await _dbContext.Database.GetDbConnection().QueryAsync<LabelDataItem>(sql,
                new
                {
                    Top = logisticsAnalysis.Top ?? 10,
                    PriceOrAmount = logisticsAnalysis.PriceOrAmount ? 1 : 0,
                    FromAccountNr = AccountType.INTERNAL,
                    ToAccountNr = 2,
                    WearPart = 1,
                    From = logisticsAnalysis.From ?? SQLMinDate,
                    To = logisticsAnalysis.To ?? SQLMaxDate
                });

                // Values and labels are taken from the same result in the same order, so index i
                // of each belongs together.
                return new LabelData<float>(data.Select(x => x.Data), data.Select(x => x.Label));
            },
            true);

    /// <summary>
    /// Expense per month for actions into CUSTOMER accounts, optionally limited to the given part
    /// ids. It keeps the Top months (10 by default) with the highest totals, ordered by total, not
    /// by date.
    /// </summary>
    public async Task<ErrorOr<LabelData<float>>> GetExpensePerMonthAsync(LogisticsAnalysisDto logisticsAnalysis, ICollection<int> partIds, CancellationToken cancellationToken = default) =>
        await GetOrCreateAsync<LogisticsAnalysisDto, LabelData<float>>(
            CACHE_KEY_EXPENSE_PER_MONTH,
            async () =>
            {
                // The 0=@PartIdsCount test makes an empty id collection mean all parts; otherwise
                // Dapper expands @PartIds into one parameter per id for the IN list.
                string sql = """

                SELECT TOP (@Top) FORMAT(DATEADD(MONTH, [MonthOffset], 0), 'MM/yy') AS [Label], (SUM(Value * (CASE WHEN 1=@PriceOrAmount THEN [Price] ELSE 1 END))) AS [Data]
                FROM (
                	SELECT [action].[Nr] AS [Nr], DATEDIFF(MONTH, 0, [action].[DateStart]) AS [MonthOffset], CAST([action].[Value] AS float) AS [Value], CAST([action].[Price] AS float) AS [Price]
                	FROM [Actions] AS [action]
                	INNER JOIN [Accounts] AS [fromAccount] ON [action].[AccountNrFrom] = [fromAccount].[Nr]
                	INNER JOIN [Accounts] AS [toAccount] ON [action].[AccountNrTo] = [toAccount].[Nr]
                	INNER JOIN [Parts] AS [part] ON [action].[PartID] = [part].[Id]
                	WHERE
                		[toAccount].[AccountTypeNr] = @ToAccountNr AND
                		[part].[OwnerNr] = CAST(0 AS smallint) AND
                        (0=@PartIdsCount OR [part].[Id] IN @PartIds) AND
                		[action].[DateStart] > @From AND
                		[action].[DateEnd] < @To
                ) AS [Data]
                GROUP BY [MonthOffset]
                ORDER BY [Data] DESC

                """;
                // partIds is passed both as its count and as the list itself, because the SQL
                // needs the count for the empty-list case.
                var data = await _dbContext.Database.GetDbConnection().QueryAsync<LabelDataItem>(sql,
                    new
                    {
                        Top = logisticsAnalysis.Top ?? 10,
                        PartIdsCount = partIds.Count,
                        PartIds = partIds,
                        PriceOrAmount = logisticsAnalysis.PriceOrAmount ? 1 : 0,
                        ToAccountNr = AccountType.CUSTOMER,
                        From = logisticsAnalysis.From ?? SQLMinDate,
                        To = logisticsAnalysis.To ?? SQLMaxDate
                    });

                return new LabelData<float>(data.Select(x => x.Data), data.Select(x => x.Label));
            },
            partIds);

    /// <summary>
    /// Top parts by expense for actions of type 11 into accounts of type 5. Each label is the
    /// part's Unr followed by its Uid, or by its Mid when Uid is null or empty.
    /// </summary>
    public async Task<ErrorOr<LabelData<float>>> GetExpensePerPartAsync(LogisticsAnalysisDto logisticsAnalysis, CancellationToken cancellationToken = default) =>
        await GetOrCreateAsync<LogisticsAnalysisDto, LabelData<float>>(
            CACHE_KEY_EXPENSE_PER_PART,
            async () =>
            {
                // The inner query ranks part ids by summed value and keeps the Top rows; the outer
                // join to Parts only fetches the label text for those ids. These type numbers are
                // written as literals in the SQL, not passed as parameters.
                string sql = """

                SELECT CONCAT([part].[Unr], ' ', ISNULL(NULLIF([part].[Uid], ''), [part].[Mid])) AS [Label], [Data].[Data]
                FROM (
                	SELECT TOP (@Top) [part].[ID] AS [PartId], SUM([action].[Value] * (CASE WHEN 1=@PriceOrAmount THEN [action].[Price] ELSE 1 END)) AS [Data]
                	FROM [Actions] AS [action]
                	INNER JOIN [Accounts] AS [fromAccount] ON [action].[AccountNrFrom] = [fromAccount].[Nr]
                	INNER JOIN [Accounts] AS [toAccount] ON [action].[AccountNrTo] = [toAccount].[Nr]
                	INNER JOIN [Parts] AS [part] ON [action].[PartID] = [part].[Id]
                	WHERE
                		[toAccount].[AccountTypeNr] = 5 AND
                		[part].[OwnerNr] = CAST(0 AS smallint) AND
                        [action].[ActionTypeNr] = 11 AND
                        [action].[DateStart] > @From AND
                        [action].[DateEnd] < @To
                	GROUP BY [part].[ID]
                	ORDER BY [Data] DESC
                ) AS [Data]
                INNER JOIN [Parts] AS [part] ON [Data].[PartID] = [part].[ID]

                """;

                var data = await _dbContext.Database.GetDbConnection().QueryAsync<LabelDataItem>(sql,
                new
                {
                    Top = logisticsAnalysis.Top ?? 10,
                    PriceOrAmount = logisticsAnalysis.PriceOrAmount ? 1 : 0,
                    From = logisticsAnalysis.From ?? SQLMinDate,
                    To = logisticsAnalysis.To ?? SQLMaxDate
                });

                return new LabelData<float>(data.Select(x => x.Data), data.Select(x => x.Label));
            },
            true);

    /// <summary>
    /// Wear-part expense for actions of type 11, grouped by the Caption of the source account,
    /// keeping the Top accounts (10 by default) with the highest totals.
    /// </summary>
    public async Task<ErrorOr<LabelData<float>>> GetExpensesPerAccountAsync(LogisticsAnalysisDto logisticsAnalysis, CancellationToken cancellationToken = default) =>
        await GetOrCreateAsync<LogisticsAnalysisDto, LabelData<float>>(
            CACHE_KEY_EXPENSE_PER_ACCOUNT,
            async () =>
            {
                // Accounts that share a Caption are merged into one bar, because the grouping is
                // on the caption text, not on the account number.
                string sql = """

                SELECT TOP (@Top) [Label], (SUM(Value * (CASE WHEN 1=@PriceOrAmount THEN [Price] ELSE 1 END))) AS [Data]
                FROM (
                	SELECT [fromAccount].[Caption] AS [Label], CAST([action].[Value] AS float) AS [Value], CAST([action].[Price] AS float) AS [Price]
                	FROM [Actions] AS [action]
                	INNER JOIN [Accounts] AS [fromAccount] ON [action].[AccountNrFrom] = [fromAccount].[Nr]
                	INNER JOIN [Parts] AS [part] ON [action].[PartID] = [part].[Id]
                	WHERE
                		[action].[ActionTypeNr] = 11 AND
                		[part].[OwnerNr] = CAST(0 AS smallint) AND
                		[part].[WearPart] = 1 AND
                		[action].[DateStart] > @From AND
                		[action].[DateEnd] < @To
                ) AS [Data]
                GROUP BY [Label]
                ORDER BY [Data] DESC

                """;

                var data = await _dbContext.Database.GetDbConnection().QueryAsync<LabelDataItem>(
                sql,
                new
                {
                    Top = logisticsAnalysis.Top ?? 10,
                    PriceOrAmount = logisticsAnalysis.PriceOrAmount ? 1 : 0,
                    From = logisticsAnalysis.From ?? SQLMinDate,
                    To = logisticsAnalysis.To ?? SQLMaxDate
                });

                return new LabelData<float>(data.Select(x => x.Data), data.Select(x => x.Label));
            },
            true);

    /// <summary>
    /// Wear-part expense for actions of type 11, grouped by the action's user name, keeping the Top
    /// users with the highest totals.
    /// </summary>
    public async Task<ErrorOr<LabelData<float>>> GetExpensesPerUserAsync(LogisticsAnalysisDto logisticsAnalysis, CancellationToken cancellationToken = default) =>
        await GetOrCreateAsync<LogisticsAnalysisDto, LabelData<float>>(
            CACHE_KEY_EXPENSE_PER_USER,
            async () =>
            {
                // UPPER merges user names that differ only in letter case. The fromAccount join
                // adds no column and only requires that the source account exists.
                string sql = """

                SELECT TOP (@Top) [Label], (SUM(Value * (CASE WHEN 1=@PriceOrAmount THEN [Price] ELSE 1 END))) AS [Data]
                FROM (
                	SELECT UPPER([action].[UserName]) AS [Label], CAST([action].[Value] AS float) AS [Value], CAST([action].[Price] AS float) AS [Price]
                	FROM [Actions] AS [action]
                	INNER JOIN [Accounts] AS [fromAccount] ON [action].[AccountNrFrom] = [fromAccount].[Nr]
                	INNER JOIN [Parts] AS [part] ON [action].[PartID] = [part].[Id]
                	WHERE
                		[action].[ActionTypeNr] = 11 AND
                		[part].[OwnerNr] = CAST(0 AS smallint) AND
                		[part].[WearPart] = 1 AND
                		[action].[DateStart] > @From AND
                		[action].[DateEnd] < @To
                ) AS [Data]
                GROUP BY [Label]
                ORDER BY [Data] DESC

                """;

                var data = await _dbContext.Database.GetDbConnection().QueryAsync<LabelDataItem>(
                sql,
                new
                {
                    Top = logisticsAnalysis.Top ?? 10,
                    PriceOrAmount = logisticsAnalysis.PriceOrAmount ? 1 : 0,
                    From = logisticsAnalysis.From ?? SQLMinDate,
                    To = logisticsAnalysis.To ?? SQLMaxDate
                });

                return new LabelData<float>(data.Select(x => x.Data), data.Select(x => x.Label));
            },
            true);

    /// <summary>
    /// Top parts by booked value for actions from accounts of type 3 to accounts of type 1. Each
    /// label is the part's Uid, or its Mid when Uid is null or empty.
    /// </summary>
    public async Task<ErrorOr<LabelData<float>>> GetTopBookingPartsAsync(LogisticsAnalysisDto logisticsAnalysis, CancellationToken cancellationToken = default) =>
        await GetOrCreateAsync<LogisticsAnalysisDto, LabelData<float>>(
            CACHE_KEY_TOP_BOOKING_PARTS,
            async () =>
            {
                // The inner join to Addresses drops actions whose AddressNr has no matching
                // address row, so the figures cover only actions that have an address.
                string sql = """

                SELECT ISNULL(NULLIF([part].[Uid], ''), [part].[Mid]) AS [Label], [Data].[Data]
                FROM (
                	SELECT TOP (@Top) [part].[Id] AS [PartId], SUM([action].[Value] * (CASE WHEN 1=@PriceOrAmount THEN [action].[Price] ELSE 1 END)) AS [Data]
                	FROM [Actions] AS [action]
                	INNER JOIN [Accounts] AS [fromAccount] ON [action].[AccountNrFrom] = [fromAccount].[Nr]
                	INNER JOIN [Accounts] AS [toAccount] ON [action].[AccountNrTo] = [toAccount].[Nr]
                	INNER JOIN [Parts] AS [part] ON [action].[PartID] = [part].[Id]
                	INNER JOIN [Addresses] AS [address] ON [action].[AddressNr] = [address].[Nr]
                	WHERE
                		[fromAccount].[AccountTypeNr] = 3 AND
                		[toAccount].[AccountTypeNr] = 1 AND
                		[part].[OwnerNr] = CAST(0 AS smallint) AND
                		[action].[DateStart] > @From AND
                		[action].[DateEnd] < @To
                	GROUP BY [part].[ID]
                	ORDER BY [Data] DESC
                ) AS [Data]
                INNER JOIN [Parts] AS [part] ON [Data].[PartID] = [part].[ID]

                """;

                var data = await _dbContext.Database.GetDbConnection().QueryAsync<LabelDataItem>(
                    sql,
                    new
                    {
                        Top = logisticsAnalysis.Top ?? 10,
                        PriceOrAmount = logisticsAnalysis.PriceOrAmount ? 1 : 0,
                        From = logisticsAnalysis.From ?? SQLMinDate,
                        To = logisticsAnalysis.To ?? SQLMaxDate
                    });

                return new LabelData<float>(data.Select(x => x.Data), data.Select(x => x.Label));
            },
            true);

    /// <summary>
    /// Same action filter as GetTopBookingPartsAsync, but grouped by the Caption of the action's
    /// address, giving a total per supplier address keeping the Top captions.
    /// </summary>
    public async Task<ErrorOr<LabelData<float>>> GetTopSuppliersPriceAsync(LogisticsAnalysisDto logisticsAnalysis, CancellationToken cancellationToken = default) =>
        await GetOrCreateAsync<LogisticsAnalysisDto, LabelData<float>>(
            CACHE_KEY_TOP_SUPPLIERS_PRICE,
            async () =>
            {
                // Addresses that share a Caption are summed together, because the grouping is on
                // the caption text.
                string sql = """

                SELECT TOP (@Top) [Label], (SUM(Value * (CASE WHEN 1=@PriceOrAmount THEN [Price] ELSE 1 END))) AS [Data]
                FROM (
                	SELECT [address].[Caption] AS [Label], CAST([action].[Value] AS float) AS [Value], CAST([action].[Price] AS float) AS [Price]
                	FROM [Actions] AS [action]
                	INNER JOIN [Accounts] AS [fromAccount] ON [action].[AccountNrFrom] = [fromAccount].[Nr]
                	INNER JOIN [Accounts] AS [toAccount] ON [action].[AccountNrTo] = [toAccount].[Nr]
                	INNER JOIN [Parts] AS [part] ON [action].[PartID] = [part].[Id]
                	INNER JOIN [Addresses] AS [address] ON [action].[AddressNr] = [address].[Nr]
                	WHERE
                		[fromAccount].[AccountTypeNr] = 3 AND
                		[toAccount].[AccountTypeNr] = 1 AND
                		[part].[OwnerNr] = CAST(0 AS smallint) AND
                		[action].[DateStart] > @From AND
                		[action].[DateEnd] < @To
                ) AS [Data]
                GROUP BY [Label]
                ORDER BY [Data] DESC

                """;

                var data = await _dbContext.Database.GetDbConnection().QueryAsync<LabelDataItem>(sql,
                new
                {
                    Top = logisticsAnalysis.Top ?? 10,
                    PriceOrAmount = logisticsAnalysis.PriceOrAmount ? 1 : 0,
                    From = logisticsAnalysis.From ?? SQLMinDate,
                    To = logisticsAnalysis.To ?? SQLMaxDate
                });

                return new LabelData<float>(data.Select(x => x.Data), data.Select(x => x.Label));
            },
            true);

    /// <summary>
    /// Ranks parts by stock held across all sites, either as stock times price or as plain stock.
    /// This query has no date filter, so From and To are not used.
    /// </summary>
    public async Task<ErrorOr<LabelData<float>>> GetTopPartsStockPriceWZGAsync(LogisticsAnalysisDto logisticsAnalysis, CancellationToken cancellationToken = default) =>
        await GetOrCreateAsync<LogisticsAnalysisDto, LabelData<float>>(
            CACHE_KEY_TOP_PARTS_STOCK_PRICE_WZG,
            async () =>
            {
                // Summing per part across SiteParts means a part held at two sites with stock 4
                // and 1 at price 10 gives 50, or 5 when PriceOrAmount is 0. The join to Masks
                // excludes parts whose MaskNr has no mask row.
                string sql = """

                SELECT ISNULL(NULLIF([part].[Uid], ''), [part].[Mid]) AS [Label], [Data].[Data]
                FROM (
                	SELECT TOP (@Top)
                		[part].[ID] AS [PartId],
                		SUM([sp].[Stock] * (CASE WHEN 1=@PriceOrAmount THEN [sp].[Price] ELSE 1 END)) AS [Data]
                	FROM [SiteParts] AS [sp]
                	INNER JOIN [Parts] AS [part] ON [sp].[PartId] = [part].[ID]
                	INNER JOIN [Masks] AS [mask] ON [part].[MaskNr] = [mask].[Nr]
                	WHERE [part].[OwnerNr] = CAST(0 AS smallint)
                	GROUP BY [part].[ID]
                	ORDER BY [Data] DESC
                ) AS [Data]
                INNER JOIN [Parts] AS [part] ON [Data].[PartID] = [part].[ID]

                """;
                // Only Top and PriceOrAmount are bound, because this SQL has no date parameters.
                var data = await _dbContext.Database.GetDbConnection().QueryAsync<LabelDataItem>(sql,
                new
                {
                    Top = logisticsAnalysis.Top ?? 10,
                    PriceOrAmount = logisticsAnalysis.PriceOrAmount ? 1 : 0
                });

                return new LabelData<float>(data.Select(x => x.Data), data.Select(x => x.Label));
            },
            true);

    /// <summary>
    /// Like GetTopPartsStockPriceWZGAsync, but it totals stock value per mask rather than per part
    /// and keeps the Top masks.
    /// </summary>
    public async Task<ErrorOr<LabelData<float>>> GetTopPartsStockPriceByMaskAsync(LogisticsAnalysisDto logisticsAnalysis, CancellationToken cancellationToken = default) =>
        await GetOrCreateAsync<LogisticsAnalysisDto, LabelData<float>>(
            CACHE_KEY_TOP_PARTS_STOCK_PRICE_BY_MASK,
            async () =>
            {
                // The label is the mask Code followed by a space and its Text, with null or empty
                // Text becoming an empty string so that the concatenation does not turn null.
                string sql = """

                SELECT TOP (@Top) [Mask] AS [Label], SUM([Data]) AS [Data]
                FROM (
                	 SELECT
                		([mask].[Code] + N' ') +
                		(
                			CASE
                			WHEN [mask].[Text] IS NULL OR ([mask].[Text] = N'')
                			THEN N'' ELSE [mask].[Text]
                			END
                		) AS [Mask],
                		[sp].[Stock] * (CASE WHEN 1=@PriceOrAmount THEN [sp].[Price] ELSE 1 END) AS [Data]
                	FROM [SiteParts] AS [sp]
                	INNER JOIN [Parts] AS [p] ON [sp].[PartId] = [p].[ID]
                	INNER JOIN [Masks] AS [mask] ON [p].[MaskNr] = [mask].[Nr]
                	WHERE [p].[OwnerNr] = CAST(0 AS smallint)
                ) AS [Data]
                GROUP BY [Mask]
                ORDER BY [Data] DESC

                """;
                var data = await _dbContext.Database.GetDbConnection().QueryAsync<LabelDataItem>(sql,
                new
                {
                    Top = logisticsAnalysis.Top ?? 10,
                    PriceOrAmount = logisticsAnalysis.PriceOrAmount ? 1 : 0
                });

                return new LabelData<float>(data.Select(x => x.Data), data.Select(x => x.Label));
            },
            true);

    /// <summary>
    /// Lists site parts whose stock is below OrderMin, ranked by the size of the gap. The default
    /// Top here is 30 rather than 10.
    /// </summary>
    public async Task<ErrorOr<LabelData<float>>> GetSitePartMinStockAsync(LogisticsAnalysisDto logisticsAnalysis, CancellationToken cancellationToken = default) =>
        await GetOrCreateAsync<LogisticsAnalysisDto, LabelData<float>>(
            CACHE_KEY_SITE_PART_MIN_STOCK,
            async () =>
            {
                // Data is the shortfall OrderMin − Stock, multiplied by the site part price when
                // PriceOrAmount is 1. For example, OrderMin 10, Stock 4 and Price 3 give 18, or 6
                // as a plain amount. The label reads "site name: UNr Uid", falling back to Mid
                // when Uid is empty.
                string sql = """

                SELECT TOP (@Top)
                	CONCAT([site].[Name], ': ', [part].[UNr], ' ', ISNULL(NULLIF([part].[Uid], ''), [part].[Mid])) AS [Label],
                	(CASE WHEN 1=@PriceOrAmount THEN [sitePart].[Price] ELSE 1 END) * ([sitePart].[OrderMin] - [sitePart].[Stock] ) AS [Data]
                FROM [SiteParts] AS [sitePart]
                INNER JOIN [Sites] AS [site] ON [sitePart].[SiteNr] = [site].[Nr]
                INNER JOIN [Parts] AS [part] ON [sitePart].[PartId] = [part].[ID]
                WHERE ([sitePart].[Stock] < [sitePart].[OrderMin]) AND ([part].[OwnerNr] = CAST(0 AS smallint))
                ORDER BY [Data] DESC

                """;

                var data = await _dbContext.Database.GetDbConnection().QueryAsync<LabelDataItem>(sql,
                new
                {
                    Top = logisticsAnalysis.Top ?? 30,
                    PriceOrAmount = logisticsAnalysis.PriceOrAmount ? 1 : 0
                });

                return new LabelData<float>(data.Select(x => x.Data), data.Select(x => x.Label));
            },
            true);

    /// <summary>
    /// Returns one page of up to 200 transaction rows with their part data, ordered by DateStart,
    /// built as an EF Core query instead of raw SQL.
    /// </summary>
    public async Task<ErrorOr<List<TransactionItem>>> GetTransactionsExpenseDetailAsync(LogisticsAnalysisDto logisticsAnalysis, CancellationToken cancellationToken = default) =>
        await GetOrCreateAsync<LogisticsAnalysisDto, List<TransactionItem>>(
            CACHE_KEY_TRANSACTIONS_EXPENSE_DETAIL,
            async () =>
            {
                // Copied into locals so the LINQ expression captures the nullable bounds directly;
                // a null bound drops that side of the date filter.
                var fromDate = logisticsAnalysis.From;
                var toDate = logisticsAnalysis.To;

                // Each action is joined to its source account, then to the site part for that
                // account's site and the action's part, then to the part itself. Actions without a
                // matching site part are therefore excluded. Both date bounds are exclusive, and
                // actions without DateStart are dropped.
                var joinQuery =
                    _dbContext.Actions
                        .Where(action =>
                            (fromDate == null || fromDate.Value < action.DateStart!.Value) &&
                            (toDate == null || toDate.Value > action.DateEnd!.Value) &&
                            action.DateStart.HasValue)
                        .OrderBy(action => action.DateStart!.Value)
                        .Join(_dbContext.Accounts,
                            action => action.AccountNrFrom,
                            account => account.Nr,
                            (action, account) => new { Action = action, Account = account })
                        .Join(_dbContext.SiteParts,
                            joinResult => new { joinResult.Account!.SiteNr, joinResult.Action.PartId },
                            sitePart => new { sitePart.SiteNr, sitePart.PartId },
                            (joinResult, sitePart) => new { joinResult.Action, joinResult.Account, SitePart = sitePart })
                        .Join(_dbContext.Parts,
                            joinResult => joinResult.SitePart.PartId,
                            part => part.Id,
                            (joinResult, part) => new { joinResult.Action, joinResult.Account, joinResult.SitePart, Part = part })
                        .Where(joinResult => joinResult.Part.OwnerNr == 0)
                        .Select(joinResult => new { Action = joinResult.Action, Part = joinResult.Part, EffectivePrice = Math.Abs(joinResult.Action.Price) <= float.Epsilon ? joinResult.SitePart.Price : joinResult.Action.Price })
                        .Select(item => new TransactionItem
                        {
                            PartId = item.Part.Id,
                            PartUNr = item.Part.Unr,
                            AccountNrFrom = item.Action.AccountNrFrom,
                            AccountNrTo = item.Action.AccountNrTo,
                            ActionTypeNr = item.Action.ActionTypeNr,
                            Value = logisticsAnalysis.PriceOrAmount ? item.EffectivePrice : (float)item.Action.Value,
                            Text = item.Action.Text,
                            UserName = item.Action.UserName,
                            DateStart = item.Action.DateStart,
                            DateEnd = item.Action.DateEnd,
                            Mid = item.Part.Mid
                        });

                // Fixed page size; the request chooses only the page number.
                const int pageSize = 200;

                // The total count is read before paging so that the requested page can be clamped.
                var totalCount = await joinQuery.CountAsync(cancellationToken);
                var pageCount = 0;

                // Without a page number the first page, index 0, is returned.
                if (logisticsAnalysis.Page.HasValue)
                {
                    // Integer division gives the highest page index to clamp to; with 450 rows p
                    // is 2, so a request for page 5 becomes page 2 and returns rows 401 to 450.
                    var p = (totalCount / pageSize);
                    pageCount = logisticsAnalysis.Page.Value > p ? p : logisticsAnalysis.Page.Value;
                }

                // Skip and Take are applied to the ordered query, so they run in the database and
                // each page holds a stable slice by DateStart.
                var querablley = await joinQuery
                             .Skip(pageCount * pageSize)
                             .Take(pageSize)
                             .ToListAsync(cancellationToken);

                return querablley;

            },
            true);

    /// <summary>
    /// Daily signed series for one account, counting actions that leave it as negative and actions
    /// that enter it as positive. It returns a Conflict error when the requested range is longer
    /// than a year. accountNr is handed to GetOrCreateAsync along with the key.
    /// </summary>
    public async Task<ErrorOr<LabelData<float>>> GetTransactionExpenseByAccountAsync(LogisticsAnalysisDto logisticsAnalysis, int accountNr, CancellationToken cancellationToken = default) =>
        await GetOrCreateAsync<LogisticsAnalysisDto, LabelData<float>>(
            CACHE_KEY_TRANSACTION_EXPENSE_BY_ACCOUNT,
            accountNr,
            async () =>
            {
                // Acts both as the default window of 365 days and as the ceiling for the range and
                // for Top.
                const int defaultDays = 365;
                var now = DateTime.Now;
                // Missing bounds default to the last 365 days up to now; for example, giving only
                // a From 400 days back makes the range 400 days, which is rejected below.
                var fromDate = logisticsAnalysis.From ?? now.AddDays(-defaultDays);
                var toDate = logisticsAnalysis.To ?? now;
                var days = toDate - fromDate;

                // A range of exactly 365 days passes; only a longer one is rejected.
                if (days.TotalDays > defaultDays)
                {
                    return Error.Conflict("General.Conflict", "Date range is too big");
                }

                // Top counts days here and is capped at 365, matching the longest allowed range.
                int top = logisticsAnalysis.Top == null ? defaultDays : Math.Min(logisticsAnalysis.Top.Value, defaultDays);

                // Each action adds −1 or +1 times either its price or 1, so the quantity in Value
                // is not part of the sum. A Price of 0 falls back to the price of the site part at
                // the source account's site. DATEDIFF(DAY, 0, …) groups by calendar day, the inner
                // TOP keeps the latest days, and the outer ORDER BY makes them ascending.
                string sql = """

                    SELECT *
                    FROM (
                	    SELECT TOP (@Top) [DayOffset], FORMAT(DATEADD(DAY, [DayOffset], 0), 'MM/dd/yy') AS [Label], SUM([Data]) AS [Data]
                	    FROM (
                		    SELECT
                			    DATEDIFF(DAY, 0, [action].[DateStart]) AS [DayOffset],
                			    (
                				    (CASE WHEN [action].[AccountNrFrom] = @AccountNr THEN -1 ELSE 1 END) *
                				    (CASE WHEN 1=@PriceOrAmount THEN (CASE WHEN [action].[Price]=0 THEN [sitePart].[Price] ELSE [action].[Price] END) ELSE 1 END)
                			    ) AS [Data]
                		    FROM [Actions] AS [action]
                		    INNER JOIN [Accounts] AS [fromAccount] ON [action].[AccountNrFrom] = [fromAccount].[Nr]
                		    INNER JOIN [Accounts] AS [toAccount] ON [action].[AccountNrTo] = [toAccount].[Nr]
                		    INNER JOIN [Parts] AS [part] ON [action].[PartID] = [part].[Id]
                		    INNER JOIN [SiteParts] AS [sitePart] ON [part].[ID] = [sitePart].[PartId] AND [sitePart].[SiteNr] = [fromAccount].[SiteNr]
                		    WHERE
                			    [part].[OwnerNr] = CAST(0 AS smallint) AND
                			    ([action].[AccountNrFrom] = @AccountNr OR [action].[AccountNrTo] = @AccountNr)AND
                		        [action].[DateStart] > @From AND
                		        [action].[DateEnd] < @To
                	    ) AS [Data]
                	    GROUP BY [DayOffset]
                	    ORDER BY [DayOffset] DESC
                    ) AS [Data]
                    ORDER BY [DayOffset]

                """;

                // From and To are always concrete dates here, never the SQL minimum and maximum
                // used by the other queries.
                var data = await _dbContext.Database.GetDbConnection().QueryAsync<LabelDataItem>(sql,
                new
                {
                    Top = top,
                    PriceOrAmount = logisticsAnalysis.PriceOrAmount ? 1 : 0,
                    AccountNr = accountNr,
                    From = fromDate,
                    To = toDate
                });

                return new LabelData<float>(data.Select(x => x.Data), data.Select(x => x.Label));
            }
        );

    /// <summary>
    /// Loads the site parts for the request's PartId and SiteNr through the repository into a list,
    /// under the SiteParts key with the request passed as well; both GetSitePartsAsync and
    /// GetSitePartSummaryAsync read from it.
    /// </summary>
    private async Task<ErrorOr<List<SitePart>>> GetSitePartFromCacheAsync(SitePartQueryDto request, CancellationToken cancellationToken) =>
        await GetOrCreateAsync<SitePart, List<SitePart>>(CACHE_KEY_SITEPARTS, async () =>
            await _sitePartRepository.GetSiteParts(request.PartId, request.SiteNr).ToListAsync(cancellationToken), false, request);

    /// <summary>
    /// Builds a filtered, unexecuted query over Actions for the caller to compose further. Both
    /// date bounds are checked against the action's DateStart and are exclusive.
    /// </summary>
    public IQueryable<Action> GetActions(ActionsDto request)
    {
        // Raises the command timeout on this context instance, so it also applies to every later
        // command run through the same context.
        _dbContext.Database.SetCommandTimeout(TimeSpan.FromMinutes(5));

        // The identity Select turns the DbSet into a plain IQueryable that the optional filters
        // below can be added to.
        IQueryable<Action> query = _dbContext.Actions
            .Select(x => x);

        // Each bound is added only when it has a value, so a request without dates returns every
        // action.
        if (request.DateStart.HasValue)
        {
            query = query.Where(x => request.DateStart < x.DateStart);
        }

        // This bound is compared with DateStart as well, not with DateEnd.
        if (request.DateEnd.HasValue)
        {
            query = query.Where(x => request.DateEnd > x.DateStart);
        }

        // Nothing has been sent to the database yet; the query runs when the caller enumerates it.
        return query;
    }
}
