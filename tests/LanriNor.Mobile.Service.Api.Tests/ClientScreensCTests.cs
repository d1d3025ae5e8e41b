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
public class ClientScreensCTests(ServiceApp app)
{
    private static readonly string Tag = Guid.NewGuid().ToString("N")[..6];

    [Fact]
    public async Task NcFolders_ShowsTheFolderAndItsUploadedFiles()
    {
        await using var ctx = await app.ClientAsync();
        var cnc = ctx.Services.GetRequiredService<ICncApi>();
        Assert.False((await cnc.UploadNCFileAsync(6001, $"P{Tag}.nc", Encoding.UTF8.GetBytes("G0 X0\n"))).IsError);

        var page = ctx.Render<NcFoldersPage>(p => p.Add(x => x.Id, 6001));

        page.WaitForAssertion(() => Assert.Contains("I6-Folder", page.Markup), TimeSpan.FromSeconds(45));
        await page.Find(".nf-page-bar button").ClickAsync(new());

        page.WaitForAssertion(() => Assert.Contains($"P{Tag}.nc", page.Markup), TimeSpan.FromSeconds(20));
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
