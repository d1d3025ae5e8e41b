/*
 * Calls the out-of-process IPC server through the fixture's proxies, checking translations, report
 * listing and export, image conversion, and the error a contract call raises. One fixture serves
 * the whole class, so a change such as the user reports folder stays in place for tests that run
 * after it.
 */
using System.Text;
using JKang.IpcServiceFramework;
using LanriNor.Mobile.Service.Ipc.Interfaces;
using LanriNor.Mobile.Shared.Settings;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace LanriNor.Mobile.Ipc.Tests;

#pragma warning disable CS0618 // GetTranslations and ILicenseService are obsolete but still served / registered
public class IpcServerTests(IpcServerFixture server) : IClassFixture<IpcServerFixture>
{
    /// <summary>
    /// Resolves from the fixture's container and throws if the contract is not registered.
    /// </summary>
    private T Get<T>() where T : notnull => server.Services.GetRequiredService<T>();

    [MonoFact]
    public void GetTranslations_MapsApplicationObjectNameToCaption()
    {
        // The seeded row Main/Form1/btnOk is keyed as Application.Object.Name.
        var translations = Get<ILanriNorEnvService>().GetTranslations(new GetLangRequest { LangCode = "en-us" });

        Assert.Equal("OK", translations["Main.Form1.btnOk"]);
    }

    [MonoFact]
    public void ReportTemplates_ComeFromTheUserFolderOfTheDatabase_UntilTheUserFoldersAreUpdated()
    {
        var env = Get<ILanriNorEnvService>();
        var reports = Get<IReportService>();
        var request = new GetReportTemplatesRequest { ReportCategory = "6-Stock" };

        // The user template comes from the folder that DataPaths names, and it is listed before
        // the system one.
        Assert.Equal(["UserReport:6-Stock/Mine.mrt", "SystemReport:6-Stock/Transactions/Transactions.mrt"], reports.GetReportTemplates(request).Ok);

        Assert.Equal("Path is empty", env.UpdateUserReportsDir(new UserFolders { UserReportsDir = " " }).Error);
        // The temporary folder has no 6-Stock subfolder, so afterwards only the system template
        // remains.
        Assert.True(env.UpdateUserReportsDir(new UserFolders { UserReportsDir = server.Folder }).IsOk());
        Assert.Equal(["SystemReport:6-Stock/Transactions/Transactions.mrt"], reports.GetReportTemplates(request).Ok);
    }

    [MonoTheory]
    [InlineData(ReportFileType.Pdf, "%PDF-")]
    [InlineData(ReportFileType.Html, "<html>")]
    [InlineData(ReportFileType.Xls, "<html>")]
    public void GenerateReport_ExportsTheListedActions(ReportFileType type, string start)
    {
        // Ids 2 and 1 select the two actions on part 10; the template path uses backslashes,
        // unlike the listed names.
        var result = Get<IReportService>().GenerateReport(new GenerateReportRequest
        {
            UserId = 7, UserName = "reporter", SiteNr = 1, Type = type, Ids = [2, 1],
            Template = @"SystemReport:6-Stock\Transactions\Transactions.mrt",
        });

        // Latin1 maps each byte to one character, so binary PDF output decodes without loss for
        // the text checks.
        var text = Encoding.Latin1.GetString(File.ReadAllBytes(result.Ok.FileName));
        Assert.StartsWith(start, text);
        Assert.Contains("Taken out", text);
        Assert.Contains("Given back", text);
        Assert.DoesNotContain("Not asked for", text);
    }

    [MonoFact]
    public async Task ConvertDrawingToJpg_GivesAJpegOfTheRequestedSize()
    {
        var png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAQAAAADCAIAAAA7ljmRAAAAEElEQVR4nGP4z8AARww4OQD1MQv1NXv7ggAAAABJRU5ErkJggg==");

        var jpg = await Get<IToolImageService>().ConvertDrawingToJpgAsync(new ConvertDrawingToJpgReq { Image = png, Width = 80, Height = 60, Quality = 90 });

        Assert.Equal([0xFF, 0xD8, 0xFF], jpg[..3]);
        var sof = jpg.AsSpan().IndexOf([(byte)0xFF, (byte)0xC0]);
        // In the SOF0 segment, two length bytes and one precision byte are followed by the height
        // and width in big-endian order; 60 is stored as 0x00 0x3C.
        Assert.Equal((60, 80), (jpg[sof + 5] << 8 | jpg[sof + 6], jpg[sof + 7] << 8 | jpg[sof + 8]));
    }

    [MonoFact]
    public void ContractWithoutServer_FailsWithTheConnectError_AfterTheTimeout()
    {
        var watch = System.Diagnostics.Stopwatch.StartNew();

        // The call is expected to fail with the connect error wrapped in an AggregateException,
        // after 4 to 15 seconds.
        var error = Assert.Throws<AggregateException>(() => Get<ILicenseService>().OccupyLicense(LicenseTypes.RMP));

        Assert.IsType<IpcCommunicationException>(error.InnerException);
        Assert.InRange(watch.Elapsed.TotalSeconds, 4, 15);
    }
}
