/*
 * Drives the service's HTTP API end to end through clients logged in by the shared ServiceApp
 * fixture, checking status codes and OData replies for accounts, roles, sites, tool lists, class
 * groups, tool and part files, core data and the NC archive. Requests go through four helpers:
 * GetJsonAsync asserts 200 and parses the body, FirstIntAsync reads one integer column from the
 * first row of a filtered query, SendAsync returns just the status code, and NewUserAsync creates
 * and logs in a fresh user. Created names embed the per-run Unique suffix, so filters find only
 * this run's rows.
 */
using System.Net;
using System.Net.Http.Json;
using System.Text.Json;
using Bunit;
using LanriNor.Mobile.Client.UI.Components;
using MudBlazor;
using LanriNor.Mobile.Shared.Settings;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;
using Xunit;

namespace LanriNor.Mobile.Service.Api.Tests;

/// <summary>
/// Accounts, sites, tool master data, core data and the CNC archive on the seeded stand-in
/// database (tool, part, tool lists, NC machine and folder 6001 of the seed).
/// </summary>
[Collection(nameof(ServiceApp))]
public class MasterDataAndCncArchiveTests(ServiceApp app)
{
    private const string Api = "/api/wt/v1/";
    /// <summary>
    /// First eight hex digits of a new GUID, fixed while the class is loaded; every name created
    /// here embeds it, so a filter such as Name eq 'u{Unique}' matches only this run's row.
    /// </summary>
    private static readonly string Unique = Guid.NewGuid().ToString("N")[..8];

    /// <summary>
    /// Fails the test unless the reply is 200 OK, then parses the body; collection queries hold
    /// their rows in the OData "value" array, while single entities have their properties at the
    /// top level.
    /// </summary>
    private static async Task<JsonElement> GetJsonAsync(HttpClient client, string url)
    {
        var response = await client.GetAsync(Api + url);
        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        return await response.Content.ReadFromJsonAsync<JsonElement>();
    }

    /// <summary>
    /// Joins $select with '&amp;', so url must already have a query string (every caller passes a
    /// $filter). Reading value[0] throws when nothing matched and takes the first row returned when
    /// several did.
    /// </summary>
    private static async Task<int> FirstIntAsync(HttpClient client, string url, string property) =>
        (await GetJsonAsync(client, $"{url}&$select={property}")).GetProperty("value")[0].GetProperty(property).GetInt32();

    /// <summary>
    /// A null body sends no content at all rather than a JSON null; only the status code comes
    /// back, so callers cannot read error texts.
    /// </summary>
    private static async Task<HttpStatusCode> SendAsync(HttpClient client, HttpMethod method, string url, object? body = null)
    {
        var request = new HttpRequestMessage(method, Api + url) { Content = body is null ? null : JsonContent.Create(body) };
        return (await client.SendAsync(request)).StatusCode;
    }

    /// <summary>
    /// The POST answers 204 with no id, so the new user's id is looked up by name before the role
    /// link; the returned client is logged in as that user with password "pw".
    /// </summary>
    private async Task<HttpClient> NewUserAsync(string name, int? roleId = null)
    {
        var admin = await app.LoginAsync();
        Assert.Equal(HttpStatusCode.NoContent, await SendAsync(admin, HttpMethod.Post, "Users", new { name, password = "pw" }));
        if (roleId is not null)
        {
            var userId = await FirstIntAsync(admin, $"Users?$filter=Name eq '{name}'", "AppUserId");
            Assert.Equal(HttpStatusCode.NoContent, await SendAsync(admin, HttpMethod.Post, $"Roles/{roleId}/Users/{userId}"));
        }
        return await app.LoginAsync(name, "pw");
    }

    [Fact]
    public async Task Accounts_UsersAndRoles_AreManagedThroughTheApi()
    {
        var admin = await app.LoginAsync();
        var user = await NewUserAsync("u" + Unique);
        var userId = await FirstIntAsync(admin, $"Users?$filter=Name eq 'u{Unique}'", "AppUserId");

        // The profile change with the current password "pw" succeeds; any other password is
        // expected to end as 500, and a user without a role is refused role creation with 403.
        Assert.Equal(HttpStatusCode.NoContent, await SendAsync(user, HttpMethod.Put, "Me/Profile", new { password = "pw" }));
        Assert.Equal(HttpStatusCode.InternalServerError, await SendAsync(user, HttpMethod.Put, "Me/Profile", new { password = "wrong" }));
        Assert.Equal(HttpStatusCode.Forbidden, await SendAsync(user, HttpMethod.Post, "Roles", new { userRole = "x" + Unique }));

        Assert.Equal(HttpStatusCode.NoContent, await SendAsync(admin, HttpMethod.Post, "Roles", new { userRole = "r" + Unique }));
        Assert.Equal(HttpStatusCode.Conflict, await SendAsync(admin, HttpMethod.Post, "Roles", new { userRole = "" }));
        var roleId = await FirstIntAsync(admin, $"Roles?$filter=UserRole eq 'r{Unique}'", "UserRoleId");
        Assert.Equal(HttpStatusCode.NoContent, await SendAsync(admin, HttpMethod.Post, $"Roles/{roleId}/Users/{userId}"));
        Assert.Equal(HttpStatusCode.Conflict, await SendAsync(admin, HttpMethod.Post, $"Roles/{roleId}/Users/{userId}"));
        // Right 2 is in both lists, yet the expansion below still counts two right links, which is
        // what the test expects of this combination.
        Assert.Equal(HttpStatusCode.OK, await SendAsync(admin, HttpMethod.Put, $"Roles/{roleId}/Rights", new { rightsToAdd = new[] { 1, 2 }, rightsToRemove = new[] { 2 } }));

        // $select/$expand on a single role: QuerySingle applies them once, [EnableQuery] does not again.
        var role = await GetJsonAsync(admin, $"Roles/{roleId}?$select=UserRole&$expand=AppRoleRightLinks,AppUserRoleLinks");
        // $select keeps only UserRole, while both expansions still arrive: two right links and the
        // one user link made above.
        Assert.Equal("r" + Unique, role.GetProperty("UserRole").GetString());
        Assert.Equal(2, role.GetProperty("AppRoleRightLinks").GetArrayLength());
        Assert.Equal(1, role.GetProperty("AppUserRoleLinks").GetArrayLength());

        Assert.Equal(HttpStatusCode.BadRequest, await SendAsync(admin, HttpMethod.Put, "Users", new { appUserId = userId, name = "Admin" }));
        // An admin rename without a password keeps the user's password.
        Assert.Equal(HttpStatusCode.NoContent, await SendAsync(admin, HttpMethod.Put, "Users", new { appUserId = userId, name = "v" + Unique }));
        // Logging in under the new name with the old password "pw" is how the rename is checked.
        await app.LoginAsync("v" + Unique, "pw");
        // Teardown follows the dependencies: the role link, then the role, then the user; deleting
        // the user again gives 404.
        Assert.Equal(HttpStatusCode.NoContent, await SendAsync(admin, HttpMethod.Delete, $"Roles/{roleId}/Users/{userId}"));
        Assert.Equal(HttpStatusCode.NoContent, await SendAsync(admin, HttpMethod.Delete, $"Roles/{roleId}"));
        Assert.Equal(HttpStatusCode.NoContent, await SendAsync(admin, HttpMethod.Delete, $"Users/{userId}"));
        Assert.Equal(HttpStatusCode.NotFound, await SendAsync(admin, HttpMethod.Delete, $"Users/{userId}"));
        Assert.True((await GetJsonAsync(admin, "Rights?$filter=Name eq 'WtAdmin'")).GetProperty("value").GetArrayLength() == 1);
    }

    [Fact]
    public async Task Sites_AndTheirRoleLinks_AreManagedThroughTheApi()
    {
        var admin = await app.LoginAsync();
        // The site endpoints answer 200 OK on success, where the account endpoints answer 204; a
        // second role link and a second site delete both give 409.
        Assert.Equal(HttpStatusCode.OK, await SendAsync(admin, HttpMethod.Post, "Sites", new { name = "s" + Unique }));
        var siteNr = await FirstIntAsync(admin, $"Sites?$filter=Name eq 's{Unique}'", "Nr");

        Assert.Equal(HttpStatusCode.OK, await SendAsync(admin, HttpMethod.Post, $"Sites/{siteNr}/Roles/2"));
        Assert.Equal(HttpStatusCode.Conflict, await SendAsync(admin, HttpMethod.Post, $"Sites/{siteNr}/Roles/2"));
        Assert.Equal(2, (await GetJsonAsync(admin, $"Sites/{siteNr}?$expand=SiteUserRoleLinks")).GetProperty("SiteUserRoleLinks")[0].GetProperty("UserRoleId").GetInt32());
        Assert.Equal(HttpStatusCode.OK, await SendAsync(admin, HttpMethod.Delete, $"Sites/{siteNr}/Roles/2"));
        Assert.Equal(HttpStatusCode.OK, await SendAsync(admin, HttpMethod.Delete, $"Sites/{siteNr}"));
        Assert.Equal(HttpStatusCode.Conflict, await SendAsync(admin, HttpMethod.Delete, $"Sites/{siteNr}"));
    }

    [Fact]
    public async Task ToolLists_CreateAddAndUpdateItem_AndClassGroups()
    {
        var admin = await app.LoginAsync();
        Assert.Equal(HttpStatusCode.NoContent, await SendAsync(admin, HttpMethod.Post, "ToolLists", new { ident = "L" + Unique, machineNr = 1 }));
        // This ident differs from the one just created only in the case of its first letter, and
        // the test expects 409, so idents collide regardless of case.
        Assert.Equal(HttpStatusCode.Conflict, await SendAsync(admin, HttpMethod.Post, "ToolLists", new { ident = "l" + Unique }));
        var listNr = await FirstIntAsync(admin, $"ToolLists?$filter=Ident eq 'L{Unique}'", "Nr");

        // Seed tool 6001 can be added once; a repeat gives 409 and the unknown tool number -1
        // gives 404.
        Assert.Equal(HttpStatusCode.NoContent, await SendAsync(admin, HttpMethod.Post, "ToolLists/addTool", new { toolListNr = listNr, toolNr = 6001 }));
        Assert.Equal(HttpStatusCode.Conflict, await SendAsync(admin, HttpMethod.Post, "ToolLists/addTool", new { toolListNr = listNr, toolNr = 6001 }));
        Assert.Equal(HttpStatusCode.NotFound, await SendAsync(admin, HttpMethod.Post, "ToolLists/addTool", new { toolListNr = listNr, toolNr = -1 }));
        Assert.Equal(HttpStatusCode.NoContent, await SendAsync(admin, HttpMethod.Post, "ToolLists/addComponent", new { toolListNr = listNr, apartId = 6001 }));

        // FirstIntAsync takes whichever item comes first; the check below expects it to be the
        // tool item at position 1, described "I6 drill", with Pos unchanged by the PUT.
        var itemNr = await FirstIntAsync(admin, $"ToolListItems?$filter=ToolListNr eq {listNr}", "Nr");
        Assert.Equal(HttpStatusCode.NoContent, await SendAsync(admin, HttpMethod.Put, "ToolLists/item", new { nr = itemNr, t = 7, s = 3, rem = "front" }));
        var item = (await GetJsonAsync(admin, $"ToolListItems?$filter=Nr eq {itemNr}&$expand=ToolNrNavigation($select=Descript)")).GetProperty("value")[0];
        Assert.Equal((7, 3, "front", 1, "I6 drill"), (item.GetProperty("T").GetInt32(), item.GetProperty("S").GetInt32(), item.GetProperty("Rem").GetString(), item.GetProperty("Pos").GetInt32(),
            item.GetProperty("ToolNrNavigation").GetProperty("Descript").GetString()));
        Assert.Equal(HttpStatusCode.NotFound, await SendAsync(admin, HttpMethod.Put, "ToolLists/item", new { nr = -1 }));

        Assert.Equal(HttpStatusCode.NoContent, await SendAsync(admin, HttpMethod.Post, "ClassGroups1S", new { name = "g" + Unique }));
        var group1 = await FirstIntAsync(admin, $"ClassGroups1S?$filter=Name eq 'g{Unique}'", "Nr");
        Assert.Equal(HttpStatusCode.NoContent, await SendAsync(admin, HttpMethod.Post, "ClassGroups2S", new { name = "h" + Unique, classGroup1Nr = group1 }));
        var group2 = await FirstIntAsync(admin, $"ClassGroups2S?$filter=Name eq 'h{Unique}'", "Nr");
        Assert.Equal(HttpStatusCode.NoContent, await SendAsync(admin, HttpMethod.Post, "ClassGroups3S", new { name = "c" + Unique, classGroup2Nr = group2 }));
        Assert.Equal(HttpStatusCode.NoContent, await SendAsync(admin, HttpMethod.Put, "ClassGroups1S", new { nr = group1, name = "G1-" + Unique }));
        // After the rename to "G1-…", a new "g1-…" is expected to collide with it, so group names
        // are also compared regardless of case.
        Assert.Equal(HttpStatusCode.Conflict, await SendAsync(admin, HttpMethod.Post, "ClassGroups1S", new { name = "g1-" + Unique }));

        // The client's class picker keeps a preselected class when its dialog is opened and cancelled.
        await using var ctx = await app.ClientAsync();
        // SelectClass runs against the same service; MudDialogProvider is rendered first because
        // MudBlazor dialogs only show inside a provider.
        var dialogs = ctx.Render<MudDialogProvider>();
        var picker = ctx.Render<SelectClass>();
        // SetClass goes through InvokeAsync so it runs on the renderer's dispatcher; it preselects
        // the level-3 class by number.
        await picker.InvokeAsync(async () => await picker.Instance.SetClass(await FirstIntAsync(admin, $"ClassGroups3S?$filter=Name eq 'c{Unique}'", "Nr")));
        picker.Find("button").Click();
        dialogs.WaitForElements("button").Single(b => b.TextContent.Trim() == "Cancel").Click();
        // After Cancel the main button still shows the class name and the second button keeps its
        // visible style, so cancelling does not drop the preselection.
        Assert.Equal(("c" + Unique, "display: visible; margin-left: -10px;"), (picker.Find("button").TextContent.Trim(), picker.FindAll("button")[1].GetAttribute("style")));
        // Deleting group 1 also removes its level-3 grandchild, as the empty query shows.
        Assert.Equal(HttpStatusCode.NoContent, await SendAsync(admin, HttpMethod.Delete, $"ClassGroups1S/{group1}"));
        Assert.Equal(0, (await GetJsonAsync(admin, $"ClassGroups3S?$filter=Name eq 'c{Unique}'")).GetProperty("value").GetArrayLength());
    }

    [Fact]
    public async Task ToolAndPartFiles_ComeFromTheUserFolders_AndLookupsJoin()
    {
        var folders = app.Services.GetRequiredService<IOptions<UserFolders>>().Value;
        // Only the 3D folder is created; writing into Catalogs throws if that folder does not
        // exist.
        Directory.CreateDirectory(folders.Tool3DDir);
        // The files are named after the entity numbers (tool6001.stl, part6001.pdf), and the Stl
        // and Pdf routes return their text unchanged; tool 1 has no file and gives 404.
        await File.WriteAllTextAsync(Path.Combine(folders.Tool3DDir, "tool6001.stl"), "solid tool");
        await File.WriteAllTextAsync(Path.Combine(folders.Catalogs, "part6001.pdf"), "%PDF part");
        var admin = await app.LoginAsync();

        Assert.Equal("solid tool", await admin.GetStringAsync(Api + "Tools/6001/Stl"));
        Assert.Equal("%PDF part", await admin.GetStringAsync(Api + "Parts/6001/Pdf"));
        Assert.Equal(HttpStatusCode.NotFound, await SendAsync(admin, HttpMethod.Get, "Tools/1/Stl"));

        // Several lookups are expanded at once: the wear-part caption is "No", and the first tool
        // link points back to tool 6001.
        var part = await GetJsonAsync(admin, "Parts/6001?$select=Id&$expand=WearPartNavigation,Group,OwnerNrNavigation,SenseNavigation,ToolParts");
        Assert.Equal(("No", 6001), (part.GetProperty("WearPartNavigation").GetProperty("Caption").GetString(), part.GetProperty("ToolParts")[0].GetProperty("ToolNr").GetInt32()));
    }

    [Fact]
    public async Task CoreData_DataPathsPresettingMachinesAndRcStates()
    {
        var admin = await app.LoginAsync();
        // The PresettDataExcg data path is the folder the presetting export writes into, so it is
        // created before the export runs.
        var exchange = (await GetJsonAsync(admin, "datapath?$filter=Dpname eq 'PresettDataExcg'")).GetProperty("value")[0].GetProperty("dataPathValue").GetString()!;
        Directory.CreateDirectory(exchange);
        // The export is expected to leave a file named CWT_6001_* whose text contains the
        // P{Unique} argument.
        Assert.Equal(HttpStatusCode.OK, await SendAsync(admin, HttpMethod.Get, $"executepresetting/P{Unique}/CWT/6001"));
        Assert.Contains(Directory.GetFiles(exchange, "CWT_6001_*"), file => File.ReadAllText(file).Contains("P" + Unique));

        // A per-run subfolder of PresettingDir holding one empty XML; presettingfiles/{name} lists
        // its file names and gives 404 for a folder that does not exist.
        var presetting = Path.Combine(app.Services.GetRequiredService<IOptions<UserFolders>>().Value.PresettingDir, Unique);
        Directory.CreateDirectory(presetting);
        await File.WriteAllTextAsync(Path.Combine(presetting, "T1.xml"), "");
        Assert.Equal("T1.xml", (await GetJsonAsync(admin, $"presettingfiles/{Unique}"))[0].GetString());
        Assert.Equal(HttpStatusCode.NotFound, await SendAsync(admin, HttpMethod.Get, "presettingfiles/none" + Unique));

        // The RC state reply uses camelCase "name", while the OData $select reply for the machine
        // uses PascalCase "Name".
        Assert.Equal("Released", (await GetJsonAsync(admin, "RcStates/2")).GetProperty("name").GetString());
        Assert.Equal("DMU 50", (await GetJsonAsync(admin, "Machines/1?$select=Name")).GetProperty("Name").GetString());
    }

    [Fact]
    public async Task CncArchive_FilesFollowRolesAndVerbs_OnBothRoutes()
    {
        // FileServerDir is read as a static member, unlike the folders from options above; its nc
        // subfolder receives I6-Folder.xls for specialFunction and, later, the archived revision.
        Directory.CreateDirectory(Path.Combine(UserFolders.FileServerDir, "nc"));
        await File.WriteAllTextAsync(Path.Combine(UserFolders.FileServerDir, "nc", "I6-Folder.xls"), "a;b");
        var admin = await app.LoginAsync();

        // The body is the base64 text sent as a JSON string; the same name again gives 409, and so
        // does the .txt name.
        Assert.Equal(HttpStatusCode.NoContent, await SendAsync(admin, HttpMethod.Post, $"NcFolders/6001/ncfile/{Unique}.nc", Convert.ToBase64String("G1 X1"u8)));
        Assert.Equal(HttpStatusCode.Conflict, await SendAsync(admin, HttpMethod.Post, $"NcFolders/6001/ncfile/{Unique}.nc", Convert.ToBase64String("G1"u8)));
        Assert.Equal(HttpStatusCode.Conflict, await SendAsync(admin, HttpMethod.Post, $"NcFolders/6001/ncfile/{Unique}.txt", Convert.ToBase64String("G1"u8)));
        Assert.Equal(HttpStatusCode.NoContent, await SendAsync(admin, HttpMethod.Post, $"NcFolder/6001/ncfile/L{Unique}.nc", Convert.ToBase64String("G0"u8)));
        var fileNr = await FirstIntAsync(admin, $"NcFiles?$filter=FileName eq '{Unique}.nc'", "Nr");
        // Replacing the content with RC state 2 makes a new revision: the content route returns
        // "G2 X5", the previous "G1 X1" is kept on disk as {Unique}-001.nc, and Revision reads 2.
        Assert.Equal(HttpStatusCode.OK, await SendAsync(admin, HttpMethod.Put, $"NcFiles/{fileNr}", new { content = Convert.ToBase64String("G2 X5"u8), rcState = 2 }));
        Assert.Equal("G2 X5", await admin.GetStringAsync(Api + $"NcFiles/{fileNr}/Content"));
        Assert.Equal("G1 X1", await File.ReadAllTextAsync(Path.Combine(UserFolders.FileServerDir, "nc", $"{Unique}-001.nc")));
        Assert.Equal(2, (await GetJsonAsync(admin, $"NcFiles/{fileNr}?$select=Revision")).GetProperty("Revision").GetInt32());
        // The special function has two routes, GET on NcFolders and POST without body on NcFolder,
        // both returning the raw text of I6-Folder.xls.
        Assert.Equal("a;b", await admin.GetStringAsync(Api + "NcFolders/6001/specialFunction"));
        Assert.Equal("a;b", await (await admin.PostAsync(Api + "NcFolder/6001/specialFunction", null)).Content.ReadAsStringAsync());

        // Role "users" has the machine and the file type, whose verbs leave out Delete; no role, no access.
        var user = await NewUserAsync("n" + Unique, 2);
        Assert.Equal(HttpStatusCode.OK, await SendAsync(user, HttpMethod.Get, $"NcFiles/{fileNr}/Content"));
        Assert.Equal(HttpStatusCode.BadRequest, await SendAsync(user, HttpMethod.Delete, $"NcFiles/{fileNr}"));
        // Without any role the folder list is empty rather than refused, while each direct folder,
        // upload or special-function route answers 400.
        var stranger = await NewUserAsync("o" + Unique);
        Assert.Equal(0, (await GetJsonAsync(stranger, "NcFolders")).GetProperty("value").GetArrayLength());
        Assert.Equal(HttpStatusCode.BadRequest, await SendAsync(stranger, HttpMethod.Get, "NcFolders/6001"));
        Assert.Equal(HttpStatusCode.BadRequest, await SendAsync(stranger, HttpMethod.Post, $"NcFolder/6001/ncfile/S{Unique}.nc", Convert.ToBase64String("G0"u8)));
        Assert.Equal(HttpStatusCode.BadRequest, await SendAsync(stranger, HttpMethod.Get, "NcFolders/6001/specialFunction"));
        Assert.Equal(HttpStatusCode.BadRequest, await SendAsync(stranger, HttpMethod.Post, "NcFolder/6001/specialFunction"));

        Assert.Equal(HttpStatusCode.NoContent, await SendAsync(admin, HttpMethod.Delete, $"NcFiles/{fileNr}"));
        Assert.Equal(HttpStatusCode.NotFound, await SendAsync(admin, HttpMethod.Delete, $"NcFiles/{fileNr}"));
        Assert.Equal("I6 mill", (await GetJsonAsync(admin, "NcMachines/6001?$select=Name")).GetProperty("Name").GetString());
        Assert.Equal("Released", (await GetJsonAsync(admin, "NcClassifications?$filter=Nr eq 6001")).GetProperty("value")[0].GetProperty("descript").GetString());
    }
}
