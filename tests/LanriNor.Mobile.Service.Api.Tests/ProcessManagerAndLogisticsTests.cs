/*
 * Exercises the process-manager and logistics endpoints with admin clients from the shared
 * ServiceApp fixture: tool duplicates, locations, jobs, cost centres, suppliers, bookings,
 * analysis charts and the transaction report. Json asserts a success status, passing the body as
 * the failure message, then parses the reply; Get and Send wrap it, Booking shapes one stock
 * movement and CostCenterAsync creates a site-1 cost centre and returns its number. Every caption,
 * unique text and booking text carries the per-run Tag, so filters and counts pick out only this
 * run's rows.
 */
using System.Net;
using System.Net.Http.Json;
using System.Text.Json;
using MiniExcelLibs;
using Xunit;

namespace LanriNor.Mobile.Service.Api.Tests;

/// <summary>
/// Process manager and logistics jobs on the seeded machine 7001 (places 7001, 7002, jobs 7001, 7002)
/// and parts 7001 (wear part, price 2.5) and 7002 (price 40, minimum 20) of site 1.
/// </summary>
[Collection(nameof(ServiceApp))]
public class ProcessManagerAndLogisticsTests(ServiceApp app)
{
    private const string Api = "/api/wt/v1/";
    private static readonly string Tag = Guid.NewGuid().ToString("N")[..6];

    /// <summary>
    /// Replies such as a new id are bare JSON numbers, which the callers read with GetInt32 on the
    /// parsed root.
    /// </summary>
    private static async Task<JsonElement> Json(HttpResponseMessage response)
    {
        Assert.True(response.IsSuccessStatusCode, await response.Content.ReadAsStringAsync());
        return await response.Content.ReadFromJsonAsync<JsonElement>();
    }

    private static async Task<JsonElement> Get(HttpClient client, string path) => await Json(await client.GetAsync(Api + path));

    /// <summary>
    /// Every call sends a JSON body, so routes that need none get an empty object.
    /// </summary>
    private static async Task<JsonElement> Send(HttpClient client, HttpMethod method, string path, object body) =>
        await Json(await client.SendAsync(new HttpRequestMessage(method, Api + path) { Content = JsonContent.Create(body) }));

    /// <summary>
    /// Optional address, price and commission are sent as JSON null when omitted; userName is
    /// always Admin and text is the Tag.
    /// </summary>
    private static object Booking(int part, int type, int from, int to, int value, int? addressNr = null, float? price = null, int? commissionNr = null) =>
        new { partId = part, actionTypeNr = type, accountNrFrom = from, accountNrTo = to, value, userName = "Admin", text = Tag, addressNr, price, commissionNr };

    /// <summary>
    /// The caption gets Tag appended, so "RStock " becomes "RStock {Tag}", which the report test
    /// reads back as To.
    /// </summary>
    private static async Task<int> CostCenterAsync(HttpClient client, int type, string caption) =>
        (await Send(client, HttpMethod.Post, "CostCenters", new { accountTypeNr = type, caption = caption + Tag, siteNr = 1 })).GetInt32();

    [Fact]
    public async Task Duplos_AreCreatedValidatedMovedAndDeleted()
    {
        var client = await app.LoginAsync();
        // Duplicate 71 of tool 1 starts at place 7001; Transformation below moves it to place
        // 7002.
        var id = (await Send(client, HttpMethod.Post, "Tools/Duplos", new { toolNr = 1, duploNr = 71, toolLife = 1, curPlace = 7001, uniqueText = Tag })).GetInt32();

        // Validation of a new duplicate (id 0) whose unique text exists is checked by its message
        // only, not by status.
        var taken = await client.PostAsJsonAsync(Api + "Tools/Duplos/Validate", new { toolDuploId = 0, uniqueText = Tag });
        Assert.Contains("UniqueText already exist", await taken.Content.ReadAsStringAsync());
        // t is set to 4 and read back; the other fields are sent but not checked.
        await Send(client, HttpMethod.Put, $"Tools/Duplos/{id}", new { toolNr = 1, duploNr = 71, t = 4, toolLife = 0.5, uniqueText = Tag });
        Assert.Equal(4, (await Get(client, $"Tools/Duplos/{id}")).GetProperty("t").GetInt32());
        var places = await Get(client, $"Tools/Locations/Places/Duplos?LocationId=7001&$filter=ToolDuploId eq {id}");
        Assert.Equal(7001, places.GetProperty("value")[0].GetProperty("curPlaceId").GetInt32());
        await Send(client, HttpMethod.Put, "Tools/Duplos/Transformation", new { duploId = id, placeId = 7002 });
        Assert.Equal(7002, (await Get(client, $"Tools/Duplos?$filter=Id eq {id}")).GetProperty("value")[0].GetProperty("curPlace").GetInt32());
        Assert.Equal(HttpStatusCode.NoContent, (await client.DeleteAsync(Api + $"Tools/Duplos/{id}")).StatusCode);
    }

    [Fact]
    public async Task Locations_AreKeptWithTheirImage()
    {
        var client = await app.LoginAsync();
        var id = (await Send(client, HttpMethod.Post, "Locations", new { name = "Crib " + Tag, locationTypeId = 2 })).GetInt32();

        // A name differing only in case is expected as 409.
        Assert.Equal(HttpStatusCode.Conflict, (await client.PostAsJsonAsync(Api + "Locations", new { name = "CRIB " + Tag, locationTypeId = 2 })).StatusCode);
        await Send(client, HttpMethod.Put, $"Locations/{id}", new { name = "Crib " + Tag, address = "Hall 7", locationTypeId = 2 });
        // The byte array goes out as a JSON body, which System.Text.Json writes as a base64
        // string, and comes back from GET as raw bytes.
        await Send(client, HttpMethod.Put, $"Locations/{id}/Image", new byte[] { 1, 2, 3 });
        Assert.Equal(new byte[] { 1, 2, 3 }, await client.GetByteArrayAsync(Api + $"Locations/{id}/Image"));
        Assert.Equal("Hall 7", (await Get(client, $"Locations/{id}")).GetProperty("address").GetString());
        Assert.Equal("Machine", (await Get(client, "Locations/Types/3")).GetProperty("name").GetString());
        // Seed place 7001 belongs to location 7002, and location type 3 is "Machine".
        Assert.Equal(7002, (await Get(client, "Locations/Places/7001")).GetProperty("locationId").GetInt32());
        Assert.Equal(HttpStatusCode.NoContent, (await client.DeleteAsync(Api + $"Locations/{id}")).StatusCode);
        Assert.Equal(HttpStatusCode.NotFound, (await client.GetAsync(Api + $"Locations/{id}")).StatusCode);
    }

    [Fact]
    public async Task Jobs_AreUpdatedSteppedAndDeleted()
    {
        var client = await app.LoginAsync();

        await Send(client, HttpMethod.Put, "Jobs/7001", new { qty = 7, rem = Tag });
        // Stepping job 7001 from step 0 returns its new status 10; the same request again is
        // refused because the job is past step 0, and the reply names the mismatch.
        Assert.Equal(10, (await Send(client, HttpMethod.Put, "Jobs/7001/Steps/NextStep?currentStep=0", new { })).GetInt32());
        var stale = await client.PutAsync(Api + "Jobs/7001/Steps/NextStep?currentStep=0", null);
        Assert.Contains("does not match current step 0", await stale.Content.ReadAsStringAsync());
        var job = await Get(client, "Jobs/7001");
        // qty 7 comes from the PUT, status 10 and the step user Admin from the step.
        Assert.Equal((7, 10, "Admin"), (job.GetProperty("qty").GetInt32(), job.GetProperty("status").GetInt32(), job.GetProperty("s10user").GetString()));
        Assert.Equal(1, (await Get(client, "JobMasters/7001")).GetProperty("jobType").GetInt32());
        Assert.Equal("Planned", (await Get(client, "JobStatus/10")).GetProperty("caption").GetString());
        Assert.Equal(2, (await Get(client, "Jobs/Steps?$filter=JobMasterId eq 7001")).GetProperty("value").GetArrayLength());
        Assert.Equal(HttpStatusCode.NoContent, (await client.DeleteAsync(Api + "Jobs/7002")).StatusCode);
        Assert.Equal(HttpStatusCode.NotFound, (await client.DeleteAsync(Api + "Jobs/7002")).StatusCode);
    }

    [Fact]
    public async Task MasterData_IsKept()
    {
        var client = await app.LoginAsync();
        var nr = await CostCenterAsync(client, 1, "Temp ");

        // The same caption again is expected as 409; the PUT below keeps the caption and changes
        // only the type, which is allowed.
        Assert.Equal(HttpStatusCode.Conflict, (await client.PostAsJsonAsync(Api + "CostCenters", new { accountTypeNr = 1, caption = "Temp " + Tag, siteNr = 1 })).StatusCode);
        await Send(client, HttpMethod.Put, $"CostCenters/{nr}", new { accountTypeNr = 2, caption = "Temp " + Tag, siteNr = 1 });
        Assert.Equal(2, (await Get(client, $"CostCenters/{nr}")).GetProperty("accountTypeNr").GetInt32());
        var supplier = (await Send(client, HttpMethod.Post, "Suppliers", new { caption = "Vendor " + Tag, address = "Road 7" })).GetInt32();
        await Send(client, HttpMethod.Put, $"Suppliers/{supplier}", new { caption = "Vendor " + Tag, address = "Road 8" });
        // The address sent as "address" comes back as "address1".
        Assert.Equal("Road 8", (await Get(client, $"Suppliers/{supplier}")).GetProperty("address1").GetString());
        var transaction = (await Send(client, HttpMethod.Post, "Transactions", new { actionTypeNr = 1, userRoleId = 1, accountNrFrom = nr, accountNrTo = nr, caption = Tag })).GetInt32();
        Assert.Equal(Tag, (await Get(client, $"Transactions/{transaction}")).GetProperty("caption").GetString());
        Assert.Equal("Scrap", (await Get(client, "ActionTypes/11")).GetProperty("caption").GetString());
        Assert.Equal("Receive", (await Get(client, "TransactionTypes/4")).GetProperty("caption").GetString());
        Assert.Equal("Orders", (await Get(client, "CostCenterTypes/3")).GetProperty("caption").GetString());
        // The transaction is deleted first because it refers to the cost centre deleted last.
        foreach (var path in new[] { $"Transactions/{transaction}", $"Suppliers/{supplier}", $"CostCenters/{nr}" })
        {
            Assert.True((await client.DeleteAsync(Api + path)).IsSuccessStatusCode, path);
        }
    }

    [Fact]
    public async Task Bookings_MoveStockAndFollowTheRules()
    {
        var client = await app.LoginAsync();
        // Fresh accounts of types 1, 2 and 5 serve as stock, machine and scrap.
        var (stock, machine, scrap) = (await CostCenterAsync(client, 1, "BStock "), await CostCenterAsync(client, 2, "BMachine "), await CostCenterAsync(client, 5, "BScrap "));
        var before = (await Get(client, "Logistics/SitePart/Part/7001")).GetProperty("value")[0];

        // A type-5 booking from account 0 puts 10 into stock; the reply carries the new
        // transaction id as tid, and a cost centre captioned "Inventory correction" is then
        // expected in the list.
        Assert.True((await Send(client, HttpMethod.Post, "Actions/transaction", Booking(7001, 5, 0, stock, 10))).GetProperty("tid").GetInt32() > 0);
        Assert.Contains((await Get(client, "CostCenters")).GetProperty("value").EnumerateArray(), x => x.GetProperty("caption").GetString() == "Inventory correction");
        await Send(client, HttpMethod.Post, "Actions", new[] { Booking(7001, 1, stock, machine, 2), Booking(7001, 11, stock, scrap, 1) });
        await Send(client, HttpMethod.Post, "Action", Booking(7001, 1, stock, machine, 3));

        var after = await Get(client, "Logistics/SitePart/1/Part/7001/Summary");
        // The site stock rises by 10 − 1 = 9: the 10 booked in minus the 1 scrapped, while the 2
        // and 3 moved to the machine account leave it unchanged.
        Assert.Equal((before.GetProperty("stock").GetInt32() + 9, "R7-1"), (after.GetProperty("stock").GetInt32(), after.GetProperty("place").GetString()));
        // These errors arrive in the error property of a success reply, since Send fails on any
        // error status: too much scrap, unknown part 999999, and target account 0.
        Assert.Contains("StockIsTooLow", (await Send(client, HttpMethod.Post, "Actions/transaction", Booking(7001, 11, stock, scrap, 10_000))).GetProperty("error").GetString());
        Assert.Contains("CannotFindSitePart", (await Send(client, HttpMethod.Post, "Actions/transaction", Booking(999_999, 1, stock, machine, 1))).GetProperty("error").GetString());
        Assert.Contains("CostCenterDoesNotExist", (await Send(client, HttpMethod.Post, "Actions/transaction", Booking(7001, 1, stock, 0, 1))).GetProperty("error").GetString());
        // In a batch with one failing booking, the machine account still holds 5 (2 + 3)
        // afterwards, so the batch's valid booking of 1 was not kept either.
        var batch = await client.PostAsJsonAsync(Api + "Actions", new[] { Booking(7001, 1, stock, machine, 1), Booking(7001, 11, stock, scrap, 10_000) });
        Assert.Contains("StockIsTooLow", await batch.Content.ReadAsStringAsync());
        Assert.Equal(5, (await Get(client, $"Logistics/Account/{machine}/Available?partIds=7001"))[0].GetProperty("value").GetInt32());

        // A receipt on commission 7001 lowers the debit of its order, which stays in the order's own transaction.
        var orders = await CostCenterAsync(client, 3, "BOrders ");
        // The order gets 5 on commission 7001 and the receipt books 2 back, so its type-3 action
        // shows debit 3 (5 − 2); Assert.Single shows the receipt added no second type-3 action to
        // that transaction.
        var order = (await Send(client, HttpMethod.Post, "Actions/transaction", Booking(7002, 3, machine, orders, 5, commissionNr: 7001))).GetProperty("tid").GetInt32();
        await Send(client, HttpMethod.Post, "Actions/transaction", Booking(7002, 4, orders, stock, 2, commissionNr: 7001));
        Assert.Equal(3, Assert.Single((await Get(client, $"Actions?$filter=Tid eq {order} and ActionTypeNr eq 3")).GetProperty("value").EnumerateArray()).GetProperty("debit").GetInt32());
    }

    [Fact]
    public async Task Analysis_CountsTheBookingsMade()
    {
        var client = await app.LoginAsync();
        var (inflow, orders, stock, machine, scrap) = (await CostCenterAsync(client, 4, "In "), await CostCenterAsync(client, 3, "Orders "),
            await CostCenterAsync(client, 1, "Stock "), await CostCenterAsync(client, 2, "Machine "), await CostCenterAsync(client, 5, "Scrap "));
        var supplier = (await Send(client, HttpMethod.Post, "Suppliers", new { caption = "Supplier " + Tag, address = "Road 7" })).GetInt32();
        // The window runs from one second ago to an hour ahead, in the sortable "s" format, so it
        // covers the bookings made just after.
        var window = $"From={DateTime.Now.AddSeconds(-1):s}&To={DateTime.Now.AddHours(1):s}";
        await Send(client, HttpMethod.Post, "Actions", new[]
        {
            Booking(7001, 5, inflow, stock, 8), Booking(7001, 1, stock, machine, 3), Booking(7001, 11, stock, scrap, 2),
            Booking(7002, 4, orders, stock, 5, supplier, 4f)
        });

        // Flattens a chart into label=value pairs joined by commas, e.g. "7001 WP-7001=2"; price
        // switches the values from amounts to prices.
        async Task<string> Chart(string path, bool price = false)
        {
            var chart = await Get(client, $"Logistics/{path}?{window}&PriceOrAmount={price}");
            return string.Join(",", chart.GetProperty("labels").EnumerateArray().Zip(chart.GetProperty("data").EnumerateArray(), (l, d) => $"{l.GetString()}={d.GetSingle()}"));
        }

        // Labels carry the current month or date in the formats given here.
        Assert.Equal($"{DateTime.Now:MM/yy}=3", await Chart("Analysis/Months/WearParts/Expenses"));
        Assert.Equal("7001 WP-7001=2", await Chart("Analysis/Parts/Expenses"));
        Assert.Equal($"Stock {Tag}=2", await Chart("Analysis/Accounts/WearParts/Expenses"));
        // In price mode the supplier's value is 5 units of part 7002 at price 4, giving 20.
        Assert.Equal($"Supplier {Tag}=20", await Chart("Analysis/Suppliers/Expenses", price: true));
        Assert.Equal("MID-7002=5", await Chart("Analysis/Bookings/Expenses"));
        Assert.Equal($"{DateTime.Now:MM/dd/yy}=0", await Chart($"Account/{stock}/TransactionAnalysis"));
        // Only the label prefix is checked for these two charts.
        Assert.Contains("M7001 Inserts=", await Chart("Analysis/Masks/SiteParts/Values"));
        Assert.Contains("Main: 7002 MID-7002=", await Chart("Analysis/Site/MinStock"));
        var rows = await Get(client, $"Logistics/Transactions?{window}");
        // Exactly the four bookings above carry this run's Tag.
        Assert.Equal(4, rows.EnumerateArray().Count(x => x.GetProperty("text").GetString() == Tag));
    }

    [Fact]
    public async Task TransactionReport_ListsTheBookingsOfTheChosenParts()
    {
        var client = await app.LoginAsync();
        var (stock, inflow) = (await CostCenterAsync(client, 1, "RStock "), await CostCenterAsync(client, 4, "RIn "));
        // One unit of part 7002 is booked from inflow to stock; its tid identifies the row in the
        // report.
        var tid = (await Send(client, HttpMethod.Post, "Actions/transaction", Booking(7002, 5, inflow, stock, 1))).GetProperty("tid").GetInt32();

        var response = await client.PostAsJsonAsync(Api + "Reports/actions/xls/file", new { siteNr = 1, ids = new[] { 7002 } });

        Assert.True(response.IsSuccessStatusCode);
        // MiniExcel reads the first row as headers, so each row is a dictionary keyed by column
        // name.
        var rows = MiniExcel.Query(new MemoryStream(await response.Content.ReadAsByteArrayAsync()), useHeaderRow: true)
            .Cast<IDictionary<string, object>>().ToList();
        // Every row is for part 7002; the booking's row shows action type 5 as IncreaseInventory
        // and the two cost-centre captions as From and To.
        Assert.All(rows, r => Assert.Equal("7002", Convert.ToString(r["PartNr"])));
        var row = Assert.Single(rows, r => Convert.ToInt32(r["Tid"]) == tid);
        Assert.Equal(("IncreaseInventory", $"RIn {Tag}", $"RStock {Tag}", Tag), ((string)row["ActionType"], (string)row["From"], (string)row["To"], (string)row["Text"]));
    }
}
