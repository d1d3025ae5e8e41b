/*
 * Drives the client's Smart Booker, Tool Requestor, home page and notification bar inside bUnit
 * against the shared test service. Setup goes through the REST API as Admin. The pages' private
 * handlers and fields are reached by reflection and invoked on the renderer's dispatcher, so a
 * test acts as the user without clicking. The service and its database are shared by the
 * collection, so every created name carries Tag, and stock is compared before and after.
 */
using System.Net.Http.Json;
using System.Reflection;
using System.Text.RegularExpressions;
using Bunit;
using LanriNor.Mobile.Client.Application.Features;
using LanriNor.Mobile.Client.Application.Features.RemoteApis;
using LanriNor.Mobile.Client.Application.Http.Config;
using LanriNor.Mobile.Client.Application.Http.OData;
using LanriNor.Mobile.Client.Application.Pocos.SmartBooker;
using LanriNor.Mobile.Client.UI.Models;
using LanriNor.Mobile.Client.UI.Models.Logistics;
using LanriNor.Mobile.Client.UI.Pages.Logistics;
using LanriNor.Mobile.Client.UI.Shared;
using MudBlazor;
using Microsoft.Extensions.DependencyInjection;
using LanriNor.Mobile.Shared.Domain.Entities.Data;
using Xunit;

namespace LanriNor.Mobile.Service.Api.Tests;

/// <summary>
/// Home, Smart Booker, Tool Requestor and notifications: the client's own components and remote APIs,
/// wired as the WebAssembly host wires them, against the test service, logged in as Admin on site 1.
/// </summary>
[Collection(nameof(ServiceApp))]
public class ClientBookingScreensTests(ServiceApp app)
{
    /// <summary>
    /// Six hex characters of a new Guid, fixed for the class, tell this class's records apart from
    /// others in the shared database.
    /// </summary>
    private static readonly string Tag = Guid.NewGuid().ToString("N")[..6];

    /// <summary>
    /// Each call logs in anew, throws on a non-success status and returns the raw body.
    /// </summary>
    private async Task<string> PostAsync(string path, object body)
    {
        var response = await (await app.LoginAsync()).PostAsJsonAsync("/api/wt/v1/" + path, body);
        response.EnsureSuccessStatusCode();
        return await response.Content.ReadAsStringAsync();
    }

    /// <summary>
    /// The body is the new cost center's number; callers end the caption with a space, so the name
    /// reads like SbIn Book abc123.
    /// </summary>
    private async Task<int> CostCenterAsync(int type, string caption) => int.Parse(await PostAsync("CostCenters", new { accountTypeNr = type, caption = caption + Tag, siteNr = 1 }));

    /// <summary>
    /// The Ticks clause is always true and filters nothing, but it makes each URL differ. The first
    /// "Stock": number in the text is parsed, and int.Parse throws if none is found.
    /// </summary>
    private async Task<int> StockAsync() =>
        int.Parse(Regex.Match(await (await app.LoginAsync()).GetStringAsync($"/api/wt/v1/Parts?$filter=nr eq 7001 and {DateTime.Now.Ticks} gt 0&$expand=siteParts"), "\"Stock\":(\\d+)").Groups[1].Value);

    /// <summary>
    /// GetMethod by name alone throws for overloads, and exceptions from the method arrive wrapped
    /// in TargetInvocationException; async handlers return their Task for the caller to await.
    /// </summary>
    private static object? Call(object target, string method, params object[] args) =>
        target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic)!.Invoke(target, args);

    /// <summary>
    /// Returns the field's current object, so a list read once keeps showing the component's later
    /// changes.
    /// </summary>
    private static T Field<T>(object target, string name) =>
        (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic)!.GetValue(target)!;

    /// <summary>
    /// A valid cost-center configuration for site 1, the movement inflow → stock for the role the page books as
    /// (4), and the user's defaults on them; the page then stands at the search with MID-7001 scanned twice.
    /// </summary>
    private async Task<(BunitContext, IRenderedComponent<SmartBooker>)> SmartBookerAsync(string name)
    {
        // Role 4 is created only when the roles JSON lacks it, since the database outlives a
        // single test.
        if (!(await (await app.LoginAsync()).GetStringAsync("/api/wt/v1/Roles")).Contains("\"userRoleId\":4,"))
            await PostAsync("Roles", new { userRoleId = 4, userRole = "smartbooker" });
        var (inflow, stock) = (await CostCenterAsync(4, $"SbIn {name} "), await CostCenterAsync(1, $"SbStock {name} "));
        // Movement type 5 runs from inflow to stock for role 4, the booking the page makes with
        // the defaults set below.
        await PostAsync("Transactions", new { actionTypeNr = 5, userRoleId = 4, accountNrFrom = inflow, accountNrTo = stock, caption = $"Increase {name} {Tag}" });
        var config = new GeneralConfiguration { Timeout = 600, SiteCostCenterConfig = [new CostCenterConfig
        {
            SiteNr = 1, CostCenterSpent = await CostCenterAsync(5, $"SbSpent {name} "), CostCenterScrap = await CostCenterAsync(5, $"SbScrap {name} "),
            CostCenterToolStore = stock, CostCenterRackStore = stock, CostCenterInspection = await CostCenterAsync(2, $"SbCheck {name} "),
            CostCenterNotBookable = await CostCenterAsync(3, $"SbOrders {name} ")
        }] };
        var ctx = await app.ClientAsync();
        var configApi = ctx.Services.GetRequiredService<IConfigApi>();
        await configApi.SaveSystemConfigAsync("smartbooker-general-config", new CreateUpdateConfigRequest(config));
        // The defaults name cost centers by caption, so they must equal the captions posted above,
        // Tag included.
        await configApi.SaveUserConfigAsync("smartbooker-user-config", new CreateUpdateConfigRequest(new { DefaultFromCostCenter = $"SbIn {name} {Tag}", DefaultToCostCenter = $"SbStock {name} {Tag}" }));

        var page = ctx.Render<SmartBooker>();
        // The test waits up to 60 seconds for an enabled Reason button.
        page.WaitForAssertion(() => Assert.Contains(page.FindAll("button"), b => b.TextContent.Trim() == "Reason" && !b.HasAttribute("disabled")), TimeSpan.FromSeconds(60));
        // Two scans of the same article make one list entry with count 2, as the rules test
        // checks.
        for (var i = 0; i < 2; i++)
            await page.InvokeAsync(() => (Task)Call(page.Instance, "OnSearchTextValueChanged", "MID-7001")!);
        return (ctx, page);
    }

    [Fact]
    public async Task Home_ShowsTheSelectedSite()
    {
        await using var ctx = await app.ClientAsync();

        var page = ctx.Render<LanriNor.Mobile.Client.UI.Pages.Index>();

        // Main is the site name that ClientAsync puts into the application context.
        Assert.EndsWith(" Main", page.Find("p").TextContent);
    }

    [Fact]
    public async Task SmartBooker_BooksTheListSoTheStockRises()
    {
        var (ctx, page) = await SmartBookerAsync("Book");
        await using var _ = ctx;
        var before = await StockAsync();
        // The from field shows the user's default cost center.
        Assert.Contains(page.FindAll("div[role=combobox]"), field => field.TextContent == $"SbIn Book {Tag}");

        await page.InvokeAsync(() => (Task)Call(page.Instance, "HandleBooking")!);

        Assert.Empty(Field<List<SmartBookerEntry>>(page.Instance, "_smartBookerList"));
        // The two pieces booked from inflow into stock raise the stock of part 7001 by 2, and the
        // list is emptied.
        Assert.Equal(before + 2, await StockAsync());

        // Leaving the page ends its logout countdown: a 2 s timeout does not log the user out afterwards.
        Field<GeneralConfiguration>(page.Instance, "_config").Timeout = 2;
        await page.InvokeAsync(() => (Task)Call(page.Instance, "OnSearchTextValueChanged", "RESTART")!);
        await ctx.DisposeComponentsAsync();
        // Three seconds outlast the 2 s timeout by one second.
        await Task.Delay(3000);
        Assert.NotNull(ctx.Services.GetRequiredService<IApplicationContext>().CurrentUser);
    }

    [Fact]
    public async Task SmartBooker_ListRules_SameEntryTwiceAmountsDeleteAndDrafts()
    {
        var (ctx, page) = await SmartBookerAsync("Rules");
        await using var _ = ctx;
        var list = Field<List<SmartBookerEntry>>(page.Instance, "_smartBookerList");
        var entry = Assert.Single(list);
        Assert.Equal(2, entry.BookingCount);

        await page.InvokeAsync(() =>
        {
            // The handlers below run with this entry as the only selected row.
            page.Instance.GetType().GetField("_selectedRows", BindingFlags.Instance | BindingFlags.NonPublic)!.SetValue(page.Instance, new List<SmartBookerEntry> { entry });
            Call(page.Instance, "HandleIncreaseAmount");
            Assert.Equal(3, entry.BookingCount);
            // From 3, four decreases give 2, 1, 0 and 0, so the count stops at zero.
            for (var i = 0; i < 4; i++) Call(page.Instance, "HandleDecreaseAmount");
            Assert.Equal(0, entry.BookingCount);
            Call(page.Instance, "HandleDeleteSelected");
        });
        // list is the page's own field object, so it shows the deletion.
        Assert.Empty(list);

        // A stored tool request with one component, 7001 × 4, and Tag as target location is what
        // the drafts view lists.
        await ctx.Services.GetRequiredService<IConfigApi>().SaveSystemConfigAsync(ToolRequestor.ToolRequestsKey, new CreateUpdateConfigRequest(new List<ToolRequestEntry>
        {
            new() { Id = Guid.NewGuid(), TargetLocation = Tag, StoredRequests = [new RequestList { Amount = 4, Nr = 7001, Type = ToolRequestEntryTypes.Component }] }
        }));
        await page.InvokeAsync(() => (Task)Call(page.Instance, "ShowDrafts")!);
        var draft = Assert.Single(Field<List<SmartBookerDraftsEntry>>(page.Instance, "_draftsTable"), d => d.TargetLocation == Tag);
        await page.InvokeAsync(() => (Task)Call(page.Instance, "ShowEntryAsync", draft)!);
        // Opening the draft fills the emptied list again: component 7001 with amount 4 becomes
        // article MID-7001 with count 4.
        Assert.Equal(("MID-7001", 4), (Assert.Single(list).ArticleNr, list[0].BookingCount));
    }

    [Fact]
    public async Task ToolRequestor_ListRules_AndTheRequestIsStored()
    {
        await using var ctx = await app.ClientAsync();
        var tools = ctx.Services.GetRequiredService<IToolsApi>();
        // Assert.Single requires each filter to match exactly one record.
        var part = Assert.Single((await tools.GetPartsAsync(new ODataRequest { Filter = "nr eq 7001" })).Value.Value!);
        var tool = Assert.Single((await tools.GetToolsAsync(new ODataRequest { Filter = "nr eq 6001" })).Value.Value!);
        var page = ctx.Render<ToolRequestor>();
        var list = Field<List<RequestedEntry>>(page.Instance, "_requestedList");

        await page.InvokeAsync(() =>
        {
            Call(page.Instance, "AddComponent", part);
            Call(page.Instance, "AddComponent", part);
            Call(page.Instance, "AddAssembly", tool);
            // A tool numbered 7001 stays a separate entry from component 7001, as the type
            // differs.
            Call(page.Instance, "AddAssembly", new Tool { Nr = 7001 });
        });
        // Adding the same part twice raised its amount to 2 instead of adding a second row.
        Assert.Equal([("Component", 7001, 2), ("Assembly", 6001, 1), ("Assembly", 7001, 1)], list.Select(e => (e.Type, e.Nr, e.Amount)));
        var request = page.FindAll("button").Single(b => string.Equals(b.TextContent.Trim(), "Request tool", StringComparison.OrdinalIgnoreCase));
        // With entries but no target location set yet, the request button is disabled.
        Assert.True(request.HasAttribute("disabled"));

        await page.InvokeAsync(() =>
        {
            // list[1] is assembly 6001, so component 7001 × 2 and assembly 7001 × 1 remain.
            Call(page.Instance, "RemoveEntry", list[1]);
            page.Instance.GetType().GetField("_targetLocation", BindingFlags.Instance | BindingFlags.NonPublic)!.SetValue(page.Instance, "Cart " + Tag);
        });
        await page.InvokeAsync(() => (Task)Call(page.Instance, "RequestTool")!);

        Assert.Empty(list);
        var stored = (await ctx.Services.GetRequiredService<IConfigApi>().GetSystemConfigAsync<List<ToolRequestEntry>>(ToolRequestor.ToolRequestsKey)).Value;
        var saved = Assert.Single(stored, e => e.TargetLocation == "Cart " + Tag).StoredRequests;
        // The first stored request is the component with amount 2, so the list order is kept.
        Assert.Equal((2, 7001, ToolRequestEntryTypes.Component), (saved[0].Amount, saved[0].Nr, saved[0].Type));
    }

    [Fact]
    public async Task Notifications_ABroadcastOfAnotherUserShowsInTheOpenClient()
    {
        // The user sender, with its name as password, is created only when the users JSON lacks
        // it.
        if (!(await (await app.LoginAsync()).GetStringAsync("/api/wt/v1/Users")).Contains("\"sender\""))
            await PostAsync("Users", new { name = "sender", password = "sender" });
        await using var ctx = await app.ClientAsync();
        // The layout bar is rendered first, and then the test waits for the realtime client to
        // connect.
        ctx.Render<AuthorizedLayoutBar>();
        var client = ctx.Services.GetRequiredService<LanriNor.Mobile.Client.Application.Features.Notifications.INotificationRealtimeClient>();
        await WaitAsync(() => client.IsConnected);

        // The message is sent by another user, so it must arrive through the realtime connection
        // of the open client.
        var response = await (await app.LoginAsync("sender", "sender")).PostAsJsonAsync("/api/wt/v1/Notifications/broadcast", new { kind = 0, messageId = "tool-request " + Tag });
        response.EnsureSuccessStatusCode();

        var snackbar = ctx.Services.GetRequiredService<ISnackbar>();
        await WaitAsync(() => snackbar.ShownSnackbars.Any(s => s.Message.Contains("tool-request " + Tag)));
    }

    /// <summary>
    /// Polls up to 100 times at 200 ms, about 20 s, then asserts once more, so a condition that
    /// never holds fails the test.
    /// </summary>
    private static async Task WaitAsync(Func<bool> condition)
    {
        for (var i = 0; i < 100 && !condition(); i++)
            await Task.Delay(200);
        Assert.True(condition());
    }
}
