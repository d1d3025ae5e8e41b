/*
 * Exercises dashboard categories and permissions in both API versions, shared and per-user config,
 * custom data, grid helpers, sound files, SignalR notifications and external processes through the
 * test service. Admin acts as the privileged login, and the cutter and viewer logins show how
 * roles, rights and user settings change what each one sees or may do. Names are made unique with
 * a GUID so runs do not collide, and most records a test creates are deleted again at its end. The
 * notification test connects to the hub with each user's bearer token and ignores messages that
 * carry another test's id.
 */
using System.Net;
using System.Net.Http.Json;
using System.Text.Json;
using Microsoft.AspNetCore.SignalR.Client;
using Xunit;

namespace LanriNor.Mobile.Service.Api.Tests;

[Collection(nameof(ServiceApp))]
public class DashboardsConfigAndNotificationsTests(ServiceApp app)
{
    /// <summary>
    /// Base paths of the two API versions; category and permission endpoints are used under both.
    /// </summary>
    private const string V1 = "/api/wt/v1/", V2 = "/api/wt/v2/";
    /// <summary>
    /// Role id that permissions are granted to; granting it is what makes categories visible to the
    /// cutter login.
    /// </summary>
    private const int CutterRole = 10;

    /// <summary>
    /// Appends a GUID in N format, 32 hex digits without hyphens, so "cat" becomes "cat-" followed
    /// by those digits.
    /// </summary>
    private static string Unique(string name) => $"{name}-{Guid.NewGuid():N}";

    private static async Task<JsonElement> JsonAsync(HttpClient client, string url) => await client.GetFromJsonAsync<JsonElement>(url);

    /// <summary>
    /// Filters a JSON array of categories by one name field; v2 lists use defaultName, v1 lists use
    /// name.
    /// </summary>
    private static IEnumerable<JsonElement> Categories(JsonElement list, string nameProperty, string name) =>
        list.EnumerateArray().Where(c => c.GetProperty(nameProperty).GetString() == name);

    [Fact]
    public async Task DashboardsV2_SeedsAreListed_AndReadRightDecidesWhatARoleSees()
    {
        var admin = await app.LoginAsync();
        var cutter = await app.LoginAsync("cutter", "cutter");
        var name = Unique("cat");

        var seeded = (await JsonAsync(admin, V2 + "Categories")).EnumerateArray().Select(c => c.GetProperty("defaultName").GetString());
        Assert.Contains("DashboardCategory.Tool", seeded);
        Assert.Contains("DashboardCategory.Administration", seeded);

        // The path's last segment differs from admin's create below; for cutter only the body is
        // checked, which must report General.Forbidden.
        var refused = await cutter.PostAsJsonAsync(V2 + "Categories/Read", new { defaultName = name, createdBy = "t", updatedBy = "t", description = "d" });
        Assert.Contains("General.Forbidden", await refused.Content.ReadAsStringAsync());

        (await admin.PostAsJsonAsync(V2 + "Categories/Off", new { defaultName = name, createdBy = "t", updatedBy = "t", description = "d" })).EnsureSuccessStatusCode();
        // The id is read back from admin's list by the unique name; Single fails if the name
        // matches zero or more than one category.
        var id = Categories(await JsonAsync(admin, V2 + "Categories"), "defaultName", name).Single().GetProperty("id").GetInt32();
        Assert.Empty(Categories(await JsonAsync(cutter, V2 + "Categories"), "defaultName", name));

        // Creating the category already left a permission row for the cutter role and this
        // category, so Single finds it and the post updates it to right 1 instead of adding a new
        // one.
        var permission = (await JsonAsync(admin, V2 + "Permissions")).EnumerateArray()
            .Single(p => p.GetProperty("roleId").GetInt32() == CutterRole && p.TryGetProperty("dashboardCategoryId", out var c) && c.GetInt32() == id);
        (await admin.PostAsJsonAsync(V2 + "Permissions", new { id = permission.GetProperty("id").GetInt32(), roleId = CutterRole, dashboardCategoryId = id, right = 1 })).EnsureSuccessStatusCode();
        // With right 1 on its permission row, the category now appears in cutter's list.
        Assert.Single(Categories(await JsonAsync(cutter, V2 + "Categories"), "defaultName", name));

        (await admin.DeleteAsync(V2 + $"Categories/{id}")).EnsureSuccessStatusCode();
        // After the delete, admin's list no longer holds the name.
        Assert.Empty(Categories(await JsonAsync(admin, V2 + "Categories"), "defaultName", name));
    }

    [Fact]
    public async Task DashboardsV1_PermissionOnTheCategoryDecidesReadAndUpdate_DeleteTakesItsDashboards()
    {
        var admin = await app.LoginAsync();
        var cutter = await app.LoginAsync("cutter", "cutter");
        var name = Unique("v1");

        // The v1 create returns the new category id as its body.
        var id = await (await admin.PostAsJsonAsync(V1 + "Categories", new { name, order = 1 })).Content.ReadFromJsonAsync<int>();
        await admin.PostAsJsonAsync(V1 + $"Categories/{id}/dashboards", new { name = "dash", order = 1 });
        Assert.Empty(Categories(await JsonAsync(cutter, V1 + "Categories"), "name", name));
        // Without a permission, cutter neither lists the category nor may update it; the refusal
        // body reads "Permission required".
        Assert.Contains("Permission required", await (await cutter.PutAsJsonAsync(V1 + $"Categories/{id}", new { name })).Content.ReadAsStringAsync());

        (await admin.PostAsJsonAsync(V1 + "Permissions", new { roleId = CutterRole, right = 10, target = 0, targetId = id })).EnsureSuccessStatusCode();
        // The v1 permission with right 10, target 0 and the category id is what puts the category
        // in cutter's list.
        Assert.Single(Categories(await JsonAsync(cutter, V1 + "Categories"), "name", name));

        (await admin.DeleteAsync(V1 + $"Categories/{id}")).EnsureSuccessStatusCode();
        // Deleting the category also removes its dashboards: the OData query on its id returns an
        // empty value array.
        Assert.Empty((await JsonAsync(admin, V1 + $"Dashboards?$filter=DashboardCategoryId eq {id}")).GetProperty("value").EnumerateArray());
    }

    [Fact]
    public async Task ConfigCustomDataAndGrids_Work()
    {
        var admin = await app.LoginAsync();
        var key = Unique("key");

        await admin.PostAsJsonAsync(V1 + $"Config/share/{key}", new { data = "one" });
        await admin.PostAsJsonAsync(V1 + $"Config/share/{key}", new { data = "two" });
        // The second post to the same shared key overwrites the first.
        Assert.Equal("two", await admin.GetFromJsonAsync<string>(V1 + $"Config/share/{key}"));
        await admin.PostAsJsonAsync(V1 + $"Config/me/{key}", new { data = "mine" });
        (await admin.DeleteAsync(V1 + $"Config/{key}/bykey")).EnsureSuccessStatusCode();
        // Deleting by key removes both the shared value and the user's own value, so both reads
        // return 404.
        Assert.Equal(HttpStatusCode.NotFound, (await admin.GetAsync(V1 + $"Config/share/{key}")).StatusCode);
        Assert.Equal(HttpStatusCode.NotFound, (await admin.GetAsync(V1 + $"Config/me/{key}")).StatusCode);

        (await admin.PostAsJsonAsync(V1 + "CustomData", new { cnamespace = key, cname = "c", valC = "a" })).EnsureSuccessStatusCode();
        // The new row's nr is found by filtering on the unique namespace, since the create's body
        // is not read.
        var nr = (await JsonAsync(admin, V1 + $"CustomData?$filter=Cnamespace eq '{key}'")).GetProperty("value")[0].GetProperty("nr").GetInt32();
        (await admin.PutAsJsonAsync(V1 + $"CustomData/{nr}", new { cnamespace = key, cname = "c", valC = "b" })).EnsureSuccessStatusCode();
        Assert.Equal("b", (await JsonAsync(admin, V1 + $"CustomData/{nr}")).GetProperty("valC").GetString());
        (await admin.DeleteAsync(V1 + $"CustomData/{nr}")).EnsureSuccessStatusCode();

        var rows = await (await admin.PostAsJsonAsync(V1 + "GridExtensionData/parts", new[] { 1 })).Content.ReadFromJsonAsync<JsonElement>();
        // Posting part id 1 returns its extra grid data, whose Descript must be the seeded part's
        // description.
        Assert.Equal("Schaftfräser D12", rows[0].GetProperty("data").GetProperty("Descript").GetString());
        Assert.Equal(1, (await JsonAsync(admin, V1 + "GridFilters/parts")).GetProperty("context").GetInt32());
        Assert.Contains("Inserts", (await JsonAsync(admin, V1 + "GridFilters?$filter=Context eq 1")).GetRawText());
    }

    [Fact]
    public async Task Sounds_DefaultsDeployed_UploadChecksSizeTypeAndId()
    {
        var admin = await app.LoginAsync();
        // Three bytes of content; the upload checks below turn on content type, size and id.
        var sound = new byte[] { 1, 2, 3 };
        // Builds a one-part form with the bytes in the field "file", file name "s", and the given
        // content type.
        MultipartFormDataContent File(byte[] bytes, string type) =>
            new() { { new ByteArrayContent(bytes) { Headers = { ContentType = new(type) } }, "file", "s" } };

        // Sound 2 is available without any upload and served as audio/mp3.
        Assert.Equal("audio/mp3", (await admin.GetAsync(V1 + "Sounds/2")).Content.Headers.ContentType!.MediaType);
        Assert.Contains("not supported", await (await admin.PostAsync(V1 + "Sounds/1", File(sound, "text/plain"))).Content.ReadAsStringAsync());
        // One byte over 1 MiB, 1,048,577 bytes, is refused as too large.
        Assert.Contains("maximum allowed size", await (await admin.PostAsync(V1 + "Sounds/1", File(new byte[1024 * 1024 + 1], "audio/wav"))).Content.ReadAsStringAsync());
        // Id 9 is refused as an unknown sound identifier.
        Assert.Contains("Unknown sound file identifier", await (await admin.PostAsync(V1 + "Sounds/9", File(sound, "audio/wav"))).Content.ReadAsStringAsync());

        (await admin.PostAsync(V1 + "Sounds/1", File(sound, "audio/wav"))).EnsureSuccessStatusCode();
        // An accepted upload is served back byte for byte and recorded under id 1 in the shared
        // soundFiles config.
        Assert.Equal(sound, await admin.GetByteArrayAsync(V1 + "Sounds/1"));
        Assert.Contains("\"Id\":1", await admin.GetFromJsonAsync<string>(V1 + "Config/share/soundFiles"));
        (await admin.DeleteAsync(V1 + "Sounds/1")).EnsureSuccessStatusCode();
        // After the delete, sound 1 returns 404.
        Assert.Equal(HttpStatusCode.NotFound, (await admin.GetAsync(V1 + "Sounds/1")).StatusCode);
    }

    [Fact]
    public async Task Broadcast_ReachesHubClients_ButNotUsersWhoTurnedBookingNotificationsOff()
    {
        var admin = await app.LoginAsync();
        var cutter = await app.LoginAsync("cutter", "cutter");
        var viewer = await app.LoginAsync("viewer", "viewer");
        // The viewer's own config turns booking notifications off; its data value is itself a JSON
        // string.
        await viewer.PostAsJsonAsync(V1 + "Config/me/smartbooker-user-config", new { data = "{\"AllowBookingNotifications\":false}" });
        var messageId = Unique("booking");

        // Connects to the notification hub with the client's bearer token and completes the
        // returned source only for a message with this test's messageId, so other broadcasts are
        // ignored.
        async Task<(HubConnection, TaskCompletionSource<JsonElement>)> ConnectAsync(HttpClient client)
        {
            var received = new TaskCompletionSource<JsonElement>();
            var connection = new HubConnectionBuilder().WithUrl(new Uri(client.BaseAddress!, "/hubs/notifications"),
                o => o.AccessTokenProvider = () => Task.FromResult<string?>(client.DefaultRequestHeaders.Authorization!.Parameter)).Build();
            connection.On<JsonElement>("ReceiveNotification", m => { if (m.GetProperty("messageId").GetString() == messageId) received.TrySetResult(m); });
            await connection.StartAsync();
            return (connection, received);
        }
        var (cutterHub, cutterReceived) = await ConnectAsync(cutter);
        var (viewerHub, viewerReceived) = await ConnectAsync(viewer);

        // A broadcast of kind 2 is refused with 400, while kind 1 below is accepted.
        Assert.Equal(HttpStatusCode.BadRequest, (await admin.PostAsJsonAsync(V1 + "Notifications/broadcast", new { kind = 2, messageId })).StatusCode);
        (await admin.PostAsJsonAsync(V1 + "Notifications/broadcast", new { kind = 1, messageId })).EnsureSuccessStatusCode();

        // The cutter must receive the message within ten seconds, with kind 1 as its
        // notificationKind.
        Assert.Equal(1, (await cutterReceived.Task.WaitAsync(TimeSpan.FromSeconds(10))).GetProperty("notificationKind").GetInt32());
        await Task.Delay(500);
        // The viewer's silence can only be shown by waiting: half a second after the cutter got
        // the message, the viewer's source must still be incomplete.
        Assert.False(viewerReceived.Task.IsCompleted);
        await cutterHub.DisposeAsync();
        await viewerHub.DisposeAsync();
    }

    [Fact]
    public async Task ExternalProcess_StoredRunAndRemoved_OnlyForAdmins()
    {
        var admin = await app.LoginAsync();
        var cutter = await app.LoginAsync("cutter", "cutter");
        var name = Unique("echo");
        const string ep = V1 + "ExternalProcess";

        // IsServiceAllowed is true for admin and false for cutter, and cutter's request for the
        // list is refused with 403.
        Assert.True(await admin.GetFromJsonAsync<bool>(ep + "/IsServiceAllowed"));
        Assert.False(await cutter.GetFromJsonAsync<bool>(ep + "/IsServiceAllowed"));
        Assert.Equal(HttpStatusCode.Forbidden, (await cutter.GetAsync(ep)).StatusCode);

        // PUT creates the process definition and returns it with its new id; echo with "hello"
        // gives output the test can compare.
        var created = await admin.PutAsJsonAsync(ep, new { processName = name, executableFile = "echo", arguments = "hello", workingDirectory = Path.GetTempPath() });
        var id = (await created.Content.ReadFromJsonAsync<JsonElement>()).GetProperty("id").GetInt32();
        (await admin.GetAsync(ep + $"/IsExist?processName={name}")).EnsureSuccessStatusCode();
        // RunWithResult returns the output lines; an arguments query parameter replaces the stored
        // arguments, so "other" is echoed instead of "hello".
        Assert.Equal(["hello"], await admin.GetFromJsonAsync<string[]>(ep + $"/RunWithResult?processName={name}"));
        Assert.Equal(["other"], await admin.GetFromJsonAsync<string[]>(ep + $"/RunWithResult?processName={name}&arguments=other"));
        (await admin.PostAsJsonAsync(ep + "/Run", new { processName = name })).EnsureSuccessStatusCode();

        (await admin.PostAsJsonAsync(ep, new { id, processName = name, executableFile = "echo", arguments = "x", workingDirectory = "/", isDisabled = true })).EnsureSuccessStatusCode();
        // The POST with the id updated the record and disabled it, so running it now returns 409
        // Conflict.
        Assert.Equal(HttpStatusCode.Conflict, (await admin.PostAsJsonAsync(ep + "/Run", new { processName = name })).StatusCode);

        (await admin.SendAsync(new HttpRequestMessage(HttpMethod.Delete, ep + "/BatchDelete") { Content = JsonContent.Create(new[] { id }) })).EnsureSuccessStatusCode();
        // BatchDelete takes the ids in the body of a DELETE, which needs a hand-built request
        // because DeleteAsync sends no body; afterwards IsExist returns 404.
        Assert.Equal(HttpStatusCode.NotFound, (await admin.GetAsync(ep + $"/IsExist?processName={name}")).StatusCode);
    }
}
