using System.Text;
using Bunit;
using ErrorOr;
using LanriNor.Mobile.Client.Application.Features.RemoteApis;
using LanriNor.Mobile.Client.Application.Http.Cnc;
using LanriNor.Mobile.Client.UI.Pages.CNC.NCFolders;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace LanriNor.Mobile.Service.Api.Tests;

/// <summary>
/// The CNC archive: the client's own page and CNC API, wired as the WebAssembly host wires them, against the
/// test service, logged in as Admin, on the seeded NC folder 6001.
/// </summary>
[Collection(nameof(ServiceApp))]
public class ClientCncArchiveTests(ServiceApp app)
{
    private static readonly string Tag = Guid.NewGuid().ToString("N")[..6];

    [Fact]
    public async Task NcFolders_ShowsTheFolderAndItsUploadedFiles()
    {
        await using var ctx = await app.ClientAsync();
        var cnc = ctx.Services.GetRequiredService<ICncApi>();
        Assert.False((await cnc.UploadNCFileAsync(6001, $"P{Tag}.nc", Encoding.UTF8.GetBytes("G0 X0\n"))).IsError);
        for (var i = 0; i < 25; i++)
            await cnc.UploadNCFileAsync(6001, $"P{Tag}_{i}.nc", Encoding.UTF8.GetBytes("G0 X0\n"));

        var page = ctx.Render<NcFoldersPage>(p => p.Add(x => x.Id, 6001));

        page.WaitForAssertion(() => Assert.Contains("I6-Folder", page.Markup), TimeSpan.FromSeconds(45));
        await page.Find(".nf-page-bar button").ClickAsync(new());

        page.WaitForAssertion(() => Assert.Contains($"P{Tag}.nc", page.Markup), TimeSpan.FromSeconds(20));
        // More than 25 files: the first page of the file grid shows 25 of them.
        Assert.Equal(25, page.FindAll("#nc-file-entry-grid-parent tr.rz-data-row").Count);

        // A search for the folder's name with another machine chosen finds no folder.
        Dictionary<string, string>? machines = null;
        var grid = ctx.Render<NcFoldersFoldersGridView>(p => p.Add(x => x.GridParentId, "nc-folders-grid-parent")
            .Add(x => x.MachineFilter, "6002").Add(x => x.SearchGeneralValue, "I6-Folder").Add(x => x.OnMachineTypesUpdated, m => machines = m));
        grid.WaitForAssertion(() => Assert.NotNull(machines), TimeSpan.FromSeconds(45));
        Assert.Empty(machines!);
    }

    [Fact]
    public async Task NcFolders_FileNameFilterFindsTheFolderAndDisallowedTypesAreRefused()
    {
        await using var ctx = await app.ClientAsync();
        var cnc = ctx.Services.GetRequiredService<ICncApi>();
        await cnc.UploadNCFileAsync(6001, $"F{Tag}.pdf", Encoding.UTF8.GetBytes("%PDF-1.4\n"));

        var found = (await cnc.GetNCFoldersAsync(null, new NcFolderRequest { FileName = $"F{Tag}" })).Value;
        var none = (await cnc.GetNCFoldersAsync(null, new NcFolderRequest { FileName = $"none{Tag}" })).Value;
        var refused = await cnc.UploadNCFileAsync(6001, $"T{Tag}.txt", Encoding.UTF8.GetBytes("notes"));

        Assert.Equal(6001, Assert.Single(found.Value!).Nr);
        Assert.Empty(none.Value!);
        Assert.Equal(ErrorType.Conflict, refused.FirstError.Type);
    }
}
