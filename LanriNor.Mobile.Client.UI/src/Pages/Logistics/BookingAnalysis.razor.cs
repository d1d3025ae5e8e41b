/*
 * Builds the data for the booking-analysis charts of the logistics page. After the first render it
 * loads the current site and sets the page path; InitializePageAsync, once the current site is
 * confirmed, fills eight chart lists. Each list starts with fixed entries. A logistics API call
 * then returns labels and values, GetChartData turns them into a label-to-text dictionary, and a
 * loop parses each text back to a number and appends an entry. A failed call is logged and yields
 * no entries, so the remaining charts still load; six of the lists are then sorted, by date or by
 * descending sum.
 */
using ErrorOr;

using Microsoft.AspNetCore.Components;

using System.Globalization;

using LanriNor.Mobile.Client.Application.Dtos.Logistics;
using LanriNor.Mobile.Client.Application.Features.RemoteApis;
using LanriNor.Mobile.Client.Application.Http.Logistics;
using LanriNor.Mobile.Client.Domain.Localization;
using LanriNor.Mobile.Client.UI.Components;
using LanriNor.Mobile.Client.UI.Features;

namespace LanriNor.Mobile.Client.UI.Pages.Logistics;

[Route("/bookinganalysis")]
public partial class BookingAnalysis : WtComponentBase
{
    [Inject]
    private PagePathService PagePathService { get; set; }

    [Inject]
    private ILogisticsApi LogisticsApi { get; set; }

    /// <summary>
    /// Does its work only on the first render; later renders pass straight through.
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            // When the stored site can't be loaded, the method returns here and the page path is
            // not set.
            if (!await LoadCurrentSiteFromLocalStorageAsync())
            {
                return;
            }

            PagePathService.SetPathData("Logistics / Booking Analysis /", "5b9d4182fe6c59546eef2605dc94c52300cc825a");
        }
    }

    /// <summary>
    /// Returns Success once the site check passes and all eight loads have run, even if some API
    /// calls failed, because GetChartData turns a failed call into an empty dictionary. Any errors
    /// that reach Else are logged as one localized message and returned.
    /// </summary>
    private async Task<ErrorOr<Success>> InitializePageAsync()
    {
        return await LoadingState.DoExecuteAsync(async () =>
        {
            // ThenAsync runs the loads only when the site check yields no error; otherwise its
            // errors go straight to Else below.
            return await CheckIfCurrentSiteExistsAsync()
                .ThenAsync(async _ =>
                {
                    // The per-part and supplier calls reuse this argument shape with 10 as the
                    // third argument. The account, user, mask and min-stock calls pass null there
                    // instead, and the stock-price call passes null in place of the current time.
                    var logisticsAnalysisRequest = new LogisticsAnalysisRequest(null, DateTime.Now, 10, true);

                    var getExpensePerMonthRequest = await LogisticsApi.GetExpensePerMonthAsync(logisticsAnalysisRequest);
                    var getExpensePerMonthDictionary = GetChartData(getExpensePerMonthRequest, nameof(LogisticsApi.GetExpensePerMonthAsync));

                    // The list is rebuilt on each call, so the fixed points come first and loaded
                    // months are appended after them before sorting.
                    _consumption = new List<ConsumptionForAllCostCenters>
                    {
                        new() { Sum = 5, Date = DateTime.Now.AddDays(1) },
                        new() { Sum = 8, Date = DateTime.Now.AddDays(2) },
                        new() { Sum = 15, Date = DateTime.Now.AddDays(3) },
                        new() { Sum = 11, Date = DateTime.Now.AddDays(6) },
                        new() { Sum = 19, Date = DateTime.Now.AddDays(5) },
                    };
                    // Each loaded value is drawn on the first day of its month; the service labels
                    // the months "MM/yy".
                    foreach (KeyValuePair<string, string> consumptionForAllCostCenter in getExpensePerMonthDictionary)
                    {
                        _consumption.Add(new ConsumptionForAllCostCenters()
                        {
                            Sum = float.Parse(consumptionForAllCostCenter.Value, CultureInfo.InvariantCulture),
                            Date = DateTime.ParseExact(consumptionForAllCostCenter.Key, "MM/yy", CultureInfo.InvariantCulture)
                        });
                    }
                    // Sorts ascending by date so fixed and loaded points interleave in time order.
                    // For example, the fixed points at now plus 6 and plus 5 days swap places, and
                    // a loaded "03/24", read by the invariant culture's two-digit-year rule as 1
                    // March 2024, lands where that date falls among them.
                    _consumption.Sort((x, y) => DateTime.Compare(x.Date, y.Date));


                    _topBookings = new List<TopBookings>
                    {
                        new() {Sum = 26, PartName = "Part 1"},
                        new() {Sum = 24, PartName = "Part 2"},
                        new() {Sum = 24, PartName = "Part 3"},
                        new() {Sum = 23, PartName = "Part 4"},
                        new() {Sum = 20, PartName = "Part 5"},
                        new() {Sum = 19, PartName = "Part 6"},
                        new() {Sum = 15, PartName = "Part 7"},
                        new() {Sum = 14, PartName = "Part 8"},
                        new() {Sum = 12, PartName = "Part 9"},
                    };

                    // A fresh request with the same arguments, so the per-part call gets the
                    // current time as of this line.
                    logisticsAnalysisRequest = new LogisticsAnalysisRequest(null, DateTime.Now, 10, true);

                    var getExpensePerPartRequest = await LogisticsApi.GetExpensePerPartAsync(logisticsAnalysisRequest);
                    var getExpensePerPartDictionary = GetChartData(getExpensePerPartRequest, nameof(LogisticsApi.GetExpensePerPartAsync));

                    foreach (KeyValuePair<string, string> expensePerPart in getExpensePerPartDictionary)
                    {
                        // Only positive values are added; a part with a zero or negative sum is
                        // dropped.
                        if (float.Parse(expensePerPart.Value, CultureInfo.InvariantCulture) > 0)
                        {
                            _topBookings.Add(new TopBookings()
                            {
                                Sum = float.Parse(expensePerPart.Value, CultureInfo.InvariantCulture),
                                PartName = expensePerPart.Key
                            });
                        }
                    }
                    // Sorts by Sum descending, since y is compared to x; e.g. sums 12, 26, 24 end
                    // as 26, 24, 12. List.Sort is not stable, so the order of equal sums, like the
                    // two fixed 24s, is not fixed.
                    _topBookings.Sort((x, y) => y.Sum.CompareTo(x.Sum));




                    _topTools = new List<TopTools>
                    {
                        new() {Sum = 95, PartName = "Tool 1"},
                        new() {Sum = 70, PartName = "Tool 2"},
                        new() {Sum = 65, PartName = "Tool 3"},
                    };

                    var topPartStockPriceRequest = new LogisticsAnalysisRequest(null, null, 10, true);

                    var getTopPartsStockPriceWZGRequest =
                        await LogisticsApi.GetTopPartsStockPriceWZGAsync(topPartStockPriceRequest);
                    var getTopPartsStockPriceWZGDictionary = GetChartData(getTopPartsStockPriceWZGRequest,
                        nameof(LogisticsApi.GetTopPartsStockPriceWZGAsync));

                    foreach (KeyValuePair<string, string> expensePerPart in getTopPartsStockPriceWZGDictionary)
                    {
                        // Same positive-only filter as the part bookings.
                        if (float.Parse(expensePerPart.Value, CultureInfo.InvariantCulture) > 0)
                        {
                            _topTools.Add(new TopTools()
                            {
                                Sum = float.Parse(expensePerPart.Value, CultureInfo.InvariantCulture),
                                PartName = expensePerPart.Key
                            });
                        }
                    }
                    _topTools.Sort((x, y) => y.Sum.CompareTo(x.Sum));




                    _consumptionPerCostCenter = new List<ConsumptionPerCostCenter>
                    {
                        new() {Sum = 35, CostCenter = "CC 1"},
                        new() {Sum = 25, CostCenter = "CC 2"},
                        new() {Sum = 50, CostCenter = "CC 3"},
                    };

                    var logisticsAnalysisRequestGetExpensesPerAccountRequest = new LogisticsAnalysisRequest(null, DateTime.Now, null, true);
                    var getExpensesPerAccountRequest =
                        await LogisticsApi.GetExpensesPerAccountAsync(logisticsAnalysisRequestGetExpensesPerAccountRequest);
                    var getExpensesPerAccountDictionary = GetChartData(getExpensesPerAccountRequest,
                        nameof(LogisticsApi.GetExpensesPerAccountAsync));

                    // The cost-centre list is neither filtered nor sorted, so zero sums are kept
                    // and loaded entries follow the fixed ones in the dictionary's enumeration
                    // order.
                    foreach (KeyValuePair<string, string> expensePerAccount in getExpensesPerAccountDictionary)
                    {
                        // A fractional value, e.g. "12.5", is cut to its whole part.
                        _consumptionPerCostCenter.Add(new ConsumptionPerCostCenter()
                        {
                            Sum = (int)float.Parse(expensePerAccount.Value, CultureInfo.InvariantCulture),
                            CostCenter = expensePerAccount.Key
                        });
                    }

                    _consumptionPerUser = new List<ConsumptionPerUser>
                    {
                        new() {Sum = 11, Username = "Admin"},
                        new() {Sum = 5, Username = "user 1"},
                        new() {Sum = 2, Username = "user 2"},
                    };

                    var logisticsAnalysisRequestGetExpensesPerUserRequest = new LogisticsAnalysisRequest(null, DateTime.Now, null, true);
                    var getExpensesPerUserRequest =
                        await LogisticsApi.GetExpensesPerUserAsync(logisticsAnalysisRequestGetExpensesPerUserRequest);
                    var getExpensesPerUserDictionary = GetChartData(getExpensesPerUserRequest,
                        nameof(LogisticsApi.GetExpensesPerUserAsync));

                    // Like the cost-centre list, the user list keeps zero sums and is not sorted.
                    foreach (KeyValuePair<string, string> expensePerUser in getExpensesPerUserDictionary)
                    {
                        // Same whole-number rule as the cost-centre values.
                        _consumptionPerUser.Add(new ConsumptionPerUser()
                        {
                            Sum = (int)float.Parse(expensePerUser.Value, CultureInfo.InvariantCulture),
                            Username = expensePerUser.Key
                        });
                    }

                    _topSuppliers = new List<TopSuppliers>
                    {
                        new() {Sum = 110.50f, Name = "Supplier 1"},
                        new() {Sum = 501, Name = "Supplier 2"},
                        new() {Sum = 987.30f, Name = "Supplier 3"},
                        new() {Sum = 310.80f, Name = "Supplier 4"},
                    };

                    var getTopSuppliersPriceRequest = new LogisticsAnalysisRequest(null, DateTime.Now, 10, true);
                    var getTopSuppliersPrice = await LogisticsApi.GetTopSuppliersPriceAsync(getTopSuppliersPriceRequest);
                    var getTopSuppliersPriceDictionary = GetChartData(getTopSuppliersPrice,
                        nameof(LogisticsApi.GetTopSuppliersPriceAsync));
                    // Supplier values keep their fraction and have no positive filter, so zero or
                    // negative sums are added too.
                    foreach (KeyValuePair<string, string> topSupplierData in getTopSuppliersPriceDictionary)
                    {
                        _topSuppliers.Add(new TopSuppliers()
                        {
                            Sum = float.Parse(topSupplierData.Value, CultureInfo.InvariantCulture),
                            Name = topSupplierData.Key
                        });
                    }
                    // The fixed entries alone sort to 987.30, 501, 310.80, 110.50.
                    _topSuppliers.Sort((x, y) => y.Sum.CompareTo(x.Sum));




                    _topComponentsPerTooltype = new List<TopComponentsPerTooltype>
                    {
                        new() {Sum = 65, Name = "Type 1"},
                        new() {Sum = 51, Name = "Type 2"},
                        new() {Sum = 38, Name = "Type 3"},
                        new() {Sum = 12, Name = "Type 4"},
                    };

                    var getTopPartsStockPriceByMaskRequest = new LogisticsAnalysisRequest(null, DateTime.Now, null, true);
                    var getTopPartsStockPriceByMask =
                        await LogisticsApi.GetTopPartsStockPriceByMaskAsync(getTopPartsStockPriceByMaskRequest);
                    var getTopPartsStockPriceByMaskDictionary = GetChartData(getTopPartsStockPriceByMask,
                        nameof(LogisticsApi.GetTopPartsStockPriceByMaskAsync));
                    foreach (KeyValuePair<string, string> topComponentsPerTooltypeData in getTopPartsStockPriceByMaskDictionary)
                    {
                        // Same positive-only filter, applied to the untruncated value.
                        if (float.Parse(topComponentsPerTooltypeData.Value, CultureInfo.InvariantCulture) > 0)
                        {
                            _topComponentsPerTooltype.Add(new TopComponentsPerTooltype()
                            {
                                Sum = float.Parse(topComponentsPerTooltypeData.Value, CultureInfo.InvariantCulture),
                                Name = topComponentsPerTooltypeData.Key
                            });
                        }
                    }
                    _topComponentsPerTooltype.Sort((x, y) => y.Sum.CompareTo(x.Sum));




                    _sitePartMinStock = new List<SitePartMinStock>
                    {
                        new() {Sum = 65, Name = "Tool 1"},
                        new() {Sum = 20, Name = "Tool 2"},
                        new() {Sum = 10, Name = "Tool 3"},
                        new() {Sum = 35, Name = "Tool 4"},
                    };

                    var getSitePartMinStockRequest = new LogisticsAnalysisRequest(null, DateTime.Now, null, true);
                    var getSitePartMinStock =
                        await LogisticsApi.GetSitePartMinStockAsync(getSitePartMinStockRequest);
                    var getSitePartMinStockDictionary = GetChartData(getSitePartMinStock,
                        nameof(LogisticsApi.GetSitePartMinStockAsync));

                    // Truncation happens before the test, so "0.9" becomes 0 and is skipped, while
                    // "1.9" is added with Sum 1.
                    foreach (KeyValuePair<string, string> sitePartMinStockData in getSitePartMinStockDictionary)
                    {
                        // The value is parsed twice, once for the filter and once for Sum, and
                        // cut to its whole part.
                        if ((int)float.Parse(sitePartMinStockData.Value, CultureInfo.InvariantCulture) > 0)
                        {
                            _sitePartMinStock.Add(new SitePartMinStock()
                            {
                                Sum = (int)float.Parse(sitePartMinStockData.Value, CultureInfo.InvariantCulture),
                                Name = sitePartMinStockData.Key
                            });
                        }
                    }
                    // Descending by the truncated Sum, like the other ranking lists.
                    _sitePartMinStock.Sort((x, y) => y.Sum.CompareTo(x.Sum));



                    // Reached even if every API call failed, since GetChartData only logs those
                    // errors.
                    return Result.Success;
                });
        }).Else(errors =>
        {
            // Logs one localized message for the whole page, then passes the errors on to the
            // caller.
            LogError(Localize[Translations.Messages_PageFatalInitError]);
            return errors;
        });
    }

    /// <summary>
    /// Pairs each label with the data value at the same position and formats it with the invariant
    /// culture, so the callers' invariant float.Parse reads it back; e.g. labels ["A","B"] and data
    /// [1.5, 2] give {"A":"1.5","B":"2"}.
    /// </summary>
    private Dictionary<string, string> GetChartData(ErrorOr<LabelData<float>> apiResult, string remoteMethodName)
    {
        var chartData = new Dictionary<string, string>();

        // On error, only the first error is logged, together with the method name, and the empty
        // dictionary is returned, so the caller's loop adds nothing.
        if (apiResult.IsError)
        {
            LogError($"An error occured while loading chart data. Method: {remoteMethodName}, error: {apiResult.FirstError.Description}");
        }
        else
        {
            int i = 0;
            // Data is copied to a list so it can be read by index while Labels is walked; there
            // must be at least as many data values as labels.
            List<float> dataList = apiResult.Value.Data.ToList();
            foreach (var label in apiResult.Value.Labels.ToList())
            {
                // Uses the indexer rather than Add, so a repeated label does not throw and keeps
                // the value at its last position.
                chartData[label] = dataList[i].ToString(CultureInfo.InvariantCulture);
                i++;
            }
        }

        return chartData;
    }
}
