/*
 * Each test first creates its own records through the service's REST API, marked with a per-run
 * tag, then reads them back through the client's API services or renders a client page with bUnit
 * and checks the markup. Some tests switch the current culture to fr-FR, where decimals are
 * written with a comma, to check that grid filters and chart labels built by the client still
 * match the service's data. The tag keeps rows from other runs and other tests out of the filtered
 * results.
 */
using System.Globalization;
using System.Net.Http.Json;
using Bunit;
using LanriNor.Mobile.Client.Application.Features;
using LanriNor.Mobile.Client.Application.Features.RemoteApis;
using LanriNor.Mobile.Client.Application.Http.Logistics;
using LanriNor.Mobile.Client.Application.Http.OData;
using LanriNor.Mobile.Client.Application.Http.Process;
using LanriNor.Mobile.Client.UI.Models;
using LanriNor.Mobile.Client.UI.Pages.LocationArea;
using LanriNor.Mobile.Client.UI.Pages.Logistics;
using LanriNor.Mobile.Client.UI.Shared;
using Microsoft.Extensions.DependencyInjection;
using Radzen;
using Xunit;

namespace LanriNor.Mobile.Service.Api.Tests;

/// <summary>
/// Error bookings, booking analysis, logistic settings, jobs and settings: the client's own components and
/// remote APIs, wired as the WebAssembly host wires them, against the test service, logged in as Admin on site 1.
/// </summary>
[Collection(nameof(ServiceApp))]
public class ClientLogisticsAndSettingsScreensTests(ServiceApp app)
{
    /// <summary>
    /// Six hex characters of a fresh GUID, fixed once per test process and appended to captions and
    /// texts so filters match only rows made in this run.
    /// </summary>
    private static readonly string Tag = Guid.NewGuid().ToString("N")[..6];

    /// <summary>
    /// Logs in as Admin, posts under /api/wt/v1/ and fails the test on a non-success status. The
    /// body is parsed as the new id; a body that is not an integer yields 0.
    /// </summary>
    private async Task<int> PostAsync(string path, object body)
    {
        var response = await (await app.LoginAsync()).PostAsJsonAsync("/api/wt/v1/" + path, body);
        response.EnsureSuccessStatusCode();
        return int.TryParse(await response.Content.ReadAsStringAsync(), out var id) ? id : 0;
    }

    /// <summary>
    /// Creates a cost center on site 1 with the given account type; the caption is the given prefix
    /// followed by the tag.
    /// </summary>
    private Task<int> CostCenterAsync(int type, string caption) => PostAsync("CostCenters", new { accountTypeNr = type, caption = caption + Tag, siteNr = 1 });

    [Fact]
    public async Task ErrorBookings_TheGridsQueryCountsTheType5Bookings()
    {
        // Tuple elements are evaluated left to right, so the from center is created before the to
        // center.
        var (from, to) = (await CostCenterAsync(4, "EbIn "), await CostCenterAsync(1, "EbStock "));
        await PostAsync("Actions/transaction", new { partId = 7001, actionTypeNr = 5, accountNrFrom = from, accountNrTo = to, value = 1, userName = "Admin", text = Tag });
        using var ctx = await app.ClientAsync();

        // The tag in the filter narrows the result to this run's booking; Count = true makes the
        // service return the total, which is checked as page.Count.
        var page = (await ctx.Services.GetRequiredService<ILogisticsApi>().GetActionsAsync(new ActionsRequest(),
            new ODataRequest { Filter = $"(ActionTypeNr eq 5) and (Text eq '{Tag}')", Expand = "part", Count = true })).Value;

        Assert.Equal(1, page.Count);
        // Expand = "part" is what fills Part, whose Uid is checked here.
        Assert.Equal("WP-7001", Assert.Single(page.Value!).Part!.Uid);

        // The grid's column filters, on a device that writes 2,5: a start date, the price (the part's 2.5),
        // and a description with only the second value set.
        CultureInfo.CurrentCulture = CultureInfo.GetCultureInfo("fr-FR");
        // CreateODataRequest turns the grid's column filters into OData filter text; the test
        // passes only if that text, built under fr-FR, is accepted by the service without errors
        // and still matches the one booking.
        var filter = new LoadDataArgs { Filters = [
            new FilterDescriptor { Property = "DateStart", FilterOperator = FilterOperator.GreaterThanOrEquals, FilterValue = DateTime.Today.AddDays(-1) },
            new FilterDescriptor { Property = "Price", FilterOperator = FilterOperator.Equals, FilterValue = 2.5f },
            new FilterDescriptor { Property = "Part/Descript", SecondFilterOperator = FilterOperator.Contains, SecondFilterValue = "Ins" }] }
            .CreateODataRequest().Filter;
        var filtered = await ctx.Services.GetRequiredService<ILogisticsApi>().GetActionsAsync(new ActionsRequest(),
            new ODataRequest { Filter = $"(ActionTypeNr eq 5) and (Text eq '{Tag}') and ({filter})", Count = true });

        Assert.Empty(filtered.ErrorsOrEmptyList);
        Assert.Equal(1, filtered.Value.Count);
    }

    [Fact]
    public async Task BookingAnalysis_ChartsShowTheServicesNumbers()
    {
        // Three units of part 7002 go into stock at price 7 from the supplier, then one unit goes
        // out at price 2.5; the 21 expected below matches the three units at 7.
        var (orders, stock) = (await CostCenterAsync(3, "BaOrders "), await CostCenterAsync(1, "BaStock "));
        var supplier = await PostAsync("Suppliers", new { caption = "BaSupplier " + Tag, address = "Road 7" });
        await PostAsync("Actions/transaction", new { partId = 7002, actionTypeNr = 4, accountNrFrom = orders, accountNrTo = stock, value = 3, userName = "Admin", text = Tag, addressNr = supplier, price = 7f });
        await PostAsync("Actions/transaction", new { partId = 7002, actionTypeNr = 11, accountNrFrom = stock, accountNrTo = await CostCenterAsync(5, "BaOut "), value = 1, userName = "Admin", text = Tag, addressNr = supplier, price = 2.5f });
        using var ctx = await app.ClientAsync();
        await Task.Delay(1000); // the page asks up to now, sent in whole seconds
        CultureInfo.CurrentCulture = CultureInfo.GetCultureInfo("fr-FR"); // a device that writes 2,5

        var page = ctx.Render<BookingAnalysis>();

        // (?s) lets .* cross line breaks, so the supplier name and the 21 may sit in different
        // elements; WaitForAssertion retries as the page re-renders after its data arrives, for up
        // to 20 seconds.
        page.WaitForAssertion(() => Assert.Matches($"(?s)BaSupplier {Tag}.*>21<", page.Markup), TimeSpan.FromSeconds(20));
        // The month's expense is drawn on the first day of that month.
        Assert.Contains($"title=\"{new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1)}: {2.5f}\"", page.Markup);
        // The interpolated {2.5f} is formatted under fr-FR, so the page must have written the
        // value with the same culture, as 2,5.
        Assert.Contains($"title=\"7002 MID-7002: {2.5f}\"", page.Markup);
    }

    [Fact]
    public async Task LogisticSettings_ListsTheSitesCostCentersAndTheUsersRoles()
    {
        await CostCenterAsync(2, "LsMachine ");
        await using var ctx = await app.ClientAsync();
        // Rendered in the same context before the page; the later wait checks that the context's
        // current user gets its roles.
        ctx.Render<AuthorizedLayoutBar>();

        var page = ctx.Render<LogisticSettings>();

        page.WaitForAssertion(() => Assert.Contains("LsMachine " + Tag, page.Markup), TimeSpan.FromSeconds(20));
        page.WaitForAssertion(() => Assert.NotEmpty(ctx.Services.GetRequiredService<IApplicationContext>().CurrentUser!.Roles), TimeSpan.FromSeconds(20));
        // Clicking the Transaction button must bring up a role button named admins for the
        // signed-in user.
        page.FindAll("button").First(b => b.TextContent.Trim() == "Transaction").Click();
        page.WaitForAssertion(() => Assert.Contains(page.FindAll("button"), b => b.TextContent.Trim() == "admins"));
    }

    [Fact]
    public async Task Jobs_TreeShowsTheLocationsAndTheGridsQueryTheirJobs()
    {
        using var ctx = await app.ClientAsync();

        var tree = ctx.Render<LocationTreeComponent>();
        // The expands bring each job's status, NC folder and tool list along with the job rows.
        var jobs = (await ctx.Services.GetRequiredService<IProcessApi>().GetJobsAsync(new JobsRequest(null, [], 7001),
            new ODataRequest { Expand = "StatusNavigation,NcfolderNrNavigation,ToolListNrNavigation", Count = true })).Value;

        tree.WaitForAssertion(() => Assert.Contains("Magazine 7001", tree.Markup), TimeSpan.FromSeconds(20));
        Assert.NotEmpty(jobs.Value!);
        // Each job must belong to an order starting with A-700 and carry an expanded status
        // caption; the total from Count = true must equal the rows returned.
        Assert.All(jobs.Value!, j => Assert.True(j.OrderNo.StartsWith("A-700") && j.StatusNavigation.Caption != null));
        Assert.Equal(jobs.Value!.Count(), jobs.Count);

        // Two column filters of the grid, an order number (one of two) and a quantity: only jobs that match both.
        var filtered = await ctx.Services.GetRequiredService<IProcessApi>().GetJobsAsync(new JobsRequest(null, [], 7001), new LoadDataArgs { Filters = [
            new FilterDescriptor { Property = "OrderNo", FilterOperator = FilterOperator.Contains, FilterValue = "A-7001",
                LogicalFilterOperator = LogicalFilterOperator.Or, SecondFilterOperator = FilterOperator.Contains, SecondFilterValue = "A-7002" },
            new FilterDescriptor { Property = "Qty", FilterOperator = FilterOperator.Equals, FilterValue = 1 }] }.CreateODataRequest());
        // Each returned row is checked against the Qty filter.
        Assert.All(filtered.Value.Value!, j => Assert.Equal(1, j.Qty));
    }

    [Fact]
    public async Task Settings_UserFolderCheckFindsAnExistingFolderOnly()
    {
        using var ctx = await app.ClientAsync();
        var system = ctx.Services.GetRequiredService<ISystemApi>();
        // A real temp folder with a space in its name; the same path plus "-missing" was never
        // created.
        var folder = Directory.CreateTempSubdirectory("user folder ").FullName;

        Assert.False((await system.CheckUserFolderExists(folder)).IsError);
        Assert.True((await system.CheckUserFolderExists(folder + "-missing")).IsError);
    }
}
