/*
 * Checks the starter application piece by piece: the self-host binding check against a busy port,
 * LogView's subscription and clearing, settings validation and persistence, the named-pipe status
 * channel, IIS site management, certificate lookup for HTTPS bindings, process handling, a full
 * launch of the starter executable and the shipped docs tree. Components render in bUnit with the
 * services each needs registered by hand; the rest call static utilities and check the files,
 * processes or stores they touch.
 */
using System.Diagnostics;
using System.IO.Pipes;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Bunit;
using Xunit;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging.Abstractions;
using MudBlazor.Services;
using LanriNor.Mobile.Client.Docs.Data;
using LanriNor.Mobile.Client.Starter.Application.Data;
using LanriNor.Mobile.Client.Starter.Application.Events;
using LanriNor.Mobile.Client.Starter.Application.Validators;
using LanriNor.Mobile.Client.Starter.Components;
using LanriNor.Mobile.Client.Starter.Extensions;
using LanriNor.Mobile.Client.Starter.Infrastructure;
using LanriNor.Mobile.Client.Starter.Infrastructure.Events;
using LanriNor.Mobile.Client.Starter.Models;
using LanriNor.Mobile.Client.Starter.Utils;
using LanriNor.Mobile.Shared;

namespace LanriNor.Mobile.Starter.Tests;

public class StarterTests
{
    [Fact]
    public async Task SelfHostBindingValidation_RefusesAPortInUseWithTheProbeMessage()
    {
        // Port 0 lets the OS pick a free port; the listener holds it for the whole test so the
        // probe finds it taken.
        using var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var busyPort = ((IPEndPoint)listener.LocalEndpoint).Port;
        await using var ctx = new BunitContext();
        // Loose mode answers MudBlazor's JS calls with defaults instead of failing the render.
        ctx.JSInterop.Mode = JSRuntimeMode.Loose;
        ctx.Services.AddMudServices();
        ctx.Services.AddLocalization();
        ctx.Services.AddSingleton<ILogEvents, LogEvents>();
        var settings = new SelfHostSettings { Bindings = [new BindingSettings { IP = "127.0.0.1", Port = busyPort }] };

        var cut = ctx.Render<SelfHostBindingsComponent>(p => p.Add(c => c.Settings, settings));

        // Validate returns false at once, but the message is polled for because it may appear only
        // after a re-render; a port of 0 is refused by the probe as InvalidHostOrPort.
        Assert.False(cut.Instance.Validate());
        cut.WaitForAssertion(() => Assert.Contains($"In use: 127.0.0.1:{busyPort}", cut.Markup));
        Assert.Equal(PortVerdict.InvalidHostOrPort, KestrelPortProbe.Check("127.0.0.1", 0).Verdict);
    }

    [Fact]
    public void LogView_IsLetGoByTheLogOnceRemoved()
    {
        var logEvents = new LogEvents();
        // Rendering happens in a non-inlined local function whose context is disposed on return,
        // so no local here keeps the view reachable; two collections around the finalizer wait
        // then let the weak reference die unless something still holds the view.
        var view = RenderAndRemove();
        GC.Collect();
        GC.WaitForPendingFinalizers();
        GC.Collect();

        Assert.False(view.IsAlive);
        // Keeps logEvents alive past the check, so a dead view shows the view let go of the log,
        // not that both were collected.
        GC.KeepAlive(logEvents);

        [MethodImpl(MethodImplOptions.NoInlining)]
        WeakReference RenderAndRemove()
        {
            using var ctx = new BunitContext();
            ctx.Services.AddLocalization();
            ctx.Services.AddSingleton<ILogEvents>(logEvents);
            return new WeakReference(ctx.Render<LogView>().Instance);
        }
    }

    [Fact]
    public async Task LogView_ShowsPublishedLinesUntilCleared()
    {
        await using var ctx = new BunitContext();
        ctx.Services.AddLocalization();
        ctx.Services.AddSingleton<ILogEvents, LogEvents>();
        var cut = ctx.Render<LogView>();

        ctx.Services.GetRequiredService<ILogEvents>().Publish("[SYS] API service state: Started");
        // Only the end of the item text is compared, and publishing goes through the same
        // singleton the view took from the container.
        cut.WaitForAssertion(() => Assert.EndsWith("[SYS] API service state: Started", cut.Find(".log-view-item").TextContent));
        cut.Find(".log-view-clear-button-hover").Click();

        Assert.Empty(cut.FindAll(".log-view-item"));
    }

    [Fact]
    public void SystemSettingsValidator_PassesDefaultsAndListsEveryBadValue()
    {
        var validator = new SystemSettingsValidator();
        Assert.True(validator.Validate(null, new SystemSettings()).Succeeded);

        var result = validator.Validate(null, new SystemSettings { ApiServiceStopTimeoutInSeconds = 0, HealthCheckTimeoutInSeconds = -1 });

        Assert.True(result.Failed);
        // Both failures come in one message joined by ';', the health-check one first though the
        // properties were set in the other order.
        Assert.Equal("HealthCheckTimeoutInSeconds must be non-negative.;ApiServiceStopTimeoutInSeconds must be at least 1 second.", result.FailureMessage);
    }

    [Fact]
    public void SaveSettings_WritesIniUserFoldersAndCacheThatLoadSettingsReadsBack()
    {
        var settings = new Settings { UserReportsDir = "/reports" };
        settings.SelfHost.Bindings.Add(new BindingSettings { Port = 20300 });
        settings.Database.Auth.Password = "db-secret";

        ServerUtils.SaveSettings(settings, new SystemSettings());

        // A binding with only a port becomes a urls line with that port on localhost.
        Assert.Contains("urls=http://localhost:20300", File.ReadAllLines(ServerUtils.SettingsFile));
        Assert.Contains("\"UserReportsDir\":\"/reports\"", File.ReadAllText(ServerUtils.UserFoldersSettingsFile));
        // The database password is left out of the app config cache, yet LoadSettings returns it,
        // so it reads the password from somewhere other than that cache.
        Assert.DoesNotContain("db-secret", File.ReadAllText(SysConsts.AppConfigCacheFile));
        var loaded = ServerUtils.LoadSettings();
        Assert.Equal(settings.SecurityKey, loaded.SecurityKey);
        Assert.Equal("db-secret", loaded.Database.Auth.Password);
        Assert.Equal(20300, loaded.SelfHost.Bindings[0].Port);
    }

    [Fact]
    public void PipelineServer_FollowsTheStatusLinesTheServiceSends()
    {
        var server = new PipelineServer(NullLogger<PipelineServer>.Instance);
        var states = new List<PipelineServerClientState>();
        server.OnApiServerStatusChanged += (_, e) => states.Add(e.State);
        server.Listen();

        using (var client = new NamedPipeClientStream(".", SysConsts.CommunicationStarterPipelineName, PipeDirection.Out))
        {
            client.Connect(5000);
            // The client writes all three lines at once and closes; PING changes no state, so two
            // events are awaited, for up to 5 seconds.
            using var writer = new StreamWriter(client, new UTF8Encoding(false));
            writer.Write("STARTING\nPING\nSTARTED\n");
        }
        SpinWait.SpinUntil(() => states.Count == 2, 5000);
        // An exit with an error adds Error without any pipe message.
        server.ReportProcessExit(hasError: true);

        Assert.Equal([PipelineServerClientState.Starting, PipelineServerClientState.Started, PipelineServerClientState.Error], states);
    }

    [Fact]
    public void IISUtils_StartsChecksAndRemovesTheSiteAndPool()
    {
        // Works on the local IIS with site and pool named StarterTestSite; the pool is checked
        // after StartWebsite, and removing the site a second time gives NotFound.
        var logEvents = new LogEvents();
        var settings = new IISHostSettings { SiteName = "StarterTestSite" };
        settings.Bindings.Add(new IISBindingSettings { Port = 8081, HostHeader = "example.test" });

        Assert.False(IISUtils.StartWebsite(logEvents, settings).IsError);
        Assert.False(IISUtils.CheckSiteAvailability("StarterTestSite").IsError);
        Assert.False(IISUtils.CheckAppPoolAvailability("StarterTestSite").IsError);
        Assert.False(IISUtils.RemoveWebsite(logEvents, "StarterTestSite").IsError);
        Assert.False(IISUtils.RemoveAppPool(logEvents, "StarterTestSite").IsError);
        Assert.Equal(ErrorOr.ErrorType.NotFound, IISUtils.RemoveWebsite(logEvents, "StarterTestSite").FirstError.Type);
    }

    [Fact]
    public void ToSiteBindings_TakesTheHttpsCertificateFromTheUsersStoreWhereThereIsNoMachineStore()
    {
        // A self-signed certificate valid for one day goes into the current user's personal store
        // and is removed in finally whatever the asserts do.
        using var key = RSA.Create(2048);
        using var certificate = new CertificateRequest("CN=StarterTest", key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1)
            .CreateSelfSigned(DateTimeOffset.Now, DateTimeOffset.Now.AddDays(1));
        using var store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
        store.Open(OpenFlags.ReadWrite);
        store.Add(certificate);
        try
        {
            var settings = new IISHostSettings();
            settings.Bindings.Add(new IISBindingSettings { Schema = SchemaType.https, IP = "10.0.0.5", Port = 8443, CertificateSettings = { Thumbprint = certificate.Thumbprint } });

            // The hash is found through the thumbprint in the user store; BindingInformation joins
            // IP, port and an empty host name with colons.
            Assert.Equal(certificate.GetCertHash(), settings.ToSiteBindings().Single().CertificateHash);
            Assert.Equal("10.0.0.5:8443:", settings.ToSiteBindings().Single().BindingInformation);
        }
        finally
        {
            store.Remove(certificate);
        }
    }

    [Fact]
    public void SelfHostUtils_KillEndsTheProcessAndReportsIt()
    {
        var logEvents = new LogEvents();
        var messages = new List<string?>();
        logEvents.LogEvent += (_, e) => messages.Add(e.Message);
        // A 30-second sleep gives Kill a live process; the log line names its id.
        using var process = Process.Start("sleep", "30");

        SelfHostUtils.Kill(process, logEvents);

        Assert.True(process.HasExited);
        Assert.Contains($"[SYS] Process {process.Id} killed", messages);
    }

    [Fact]
    public void GetIpcServiceProcess_FindsTheMonoProcessRunningTheInstalledIpcServer()
    {
        // A symbolic link named mono pointing at the shell: sh -c runs the sleep and takes the IPC
        // server path as $0, so the path only shows on the command line that GetIpcServiceProcess
        // matches.
        var mono = Path.Combine(Directory.CreateTempSubdirectory().FullName, "mono");
        File.CreateSymbolicLink(mono, "/bin/sh");
        using var process = Process.Start(mono, ["-c", "sleep 30; :", ServerUtils.IpcServerPath]);
        try
        {
            Assert.True(SpinWait.SpinUntil(() => ServerUtils.GetIpcServiceProcess()?.Id == process.Id, 5000));
        }
        finally
        {
            process.Kill(entireProcessTree: true);
        }
    }

    [Fact]
    public async Task Starter_ServesWhereNoBrowserLauncherIsInstalled()
    {
        // Starts the starter executable beside the assembly (the .dll name without extension) with
        // PATH pointing at an empty folder, so no browser launcher can be found.
        var info = new ProcessStartInfo(Path.ChangeExtension(typeof(ServerUtils).Assembly.Location, null)) { RedirectStandardOutput = true, RedirectStandardInput = true };
        info.Environment["PATH"] = Directory.CreateTempSubdirectory().FullName;
        using var starter = Process.Start(info)!;
        try
        {
            string? line;
            // Reads stdout until the listening line and cuts the URL from its first "http".
            while ((line = await starter.StandardOutput.ReadLineAsync()) is not null && !line.Contains("Now listening on: ")) { }
            using var http = new HttpClient();
            Assert.Contains("\"Release Notes\"", await http.GetStringAsync(line![line.IndexOf("http")..] + "/docs/tree.json"));
        }
        finally
        {
            starter.Kill(entireProcessTree: true);
        }
    }

    [Fact]
    public void DocsTree_ShipsTheReleaseNotesAndTheStarterHelpPage()
    {
        // The help page is looked up by its fixed node id; its English file must contain the
        // selfhoststatus element id.
        var tree = DocRootNode.LoadFromFile(ServerUtils.DocTreeFile);

        Assert.NotEmpty(tree.Children.Single(n => n.Name == "Release Notes").Children);
        var help = tree.Children.Single(n => n.Id == "e9e337d47665afee00c64e3c6312ff9fe16796d1");
        Assert.Contains("id=\"selfhoststatus\"", File.ReadAllText(Path.Combine(ServerUtils.ServerDir, "wwwroot", "Docs", help.LangUrls["en"])));
        Assert.True(File.Exists(ServerUtils.HowToUseIISPdfFile));

        // A temp folder with one Guide folder: index files become the folder's page and notes its
        // child, each with a single language URL, the .en.md file.
        var dir = Directory.CreateTempSubdirectory().FullName;
        Directory.CreateDirectory(Path.Combine(dir, "Guide"));
        foreach (var name in new[] { "index.md", "index.en.md", "notes.md", "notes.en.md" })
            File.WriteAllText(Path.Combine(dir, "Guide", name), "# Guide");
        var built = new DocRootNode();
        built.LoadFromDirectoryStructure(dir);
        Assert.Equal("Guide/index.en.md", built.Children.Single().LangUrls.Single().Value);
        Assert.Equal("Guide/notes.en.md", built.Children.Single().Children.Single().LangUrls.Single().Value);
    }
}
