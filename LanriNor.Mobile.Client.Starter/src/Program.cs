/*
 * Runs a local admin web app after setting culture and Serilog logging. It tries ports 2202
 * through 2211 in turn, and if none works it keeps asking the user for a port. StartServerAsync
 * builds a fresh WebApplication on each attempt and sets up Blazor, a static docs branch and a
 * swagger redirect. It also gives loggers to the static utility classes and opens the browser
 * while the server runs. An exception from an attempt moves Main on to the next port, and an
 * attempt that returns normally ends Main.
 */
using DevExpress.Blazor.Configuration;
using Microsoft.AspNetCore.StaticFiles;
using Microsoft.Extensions.FileProviders;
using Microsoft.Web.Administration;
using MudBlazor.Services;
using Serilog;
using Spectre.Console;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Security.Principal;
using LanriNor.Mobile.Client.Docs;
using LanriNor.Mobile.Client.Starter.Application.Data;
using LanriNor.Mobile.Client.Starter.Application.Events;
using LanriNor.Mobile.Client.Starter.Extensions;
using LanriNor.Mobile.Client.Starter.Infrastructure;
using LanriNor.Mobile.Client.Starter.Infrastructure.Events;
using LanriNor.Mobile.Client.Starter.Utils;
using LanriNor.Mobile.Shared;

namespace LanriNor.Mobile.Client.Starter
{
    public static class Program
    {
        public static async Task Main(string[] args)
        {
			// Turns on the AppContext switch that NullabilityInfoContext checks before it reads
			// nullable annotations through reflection.
			AppContext.SetSwitch("System.Reflection.NullabilityInfoContext.IsSupported", true);

			// Threads that have not set their own culture format and parse with the invariant
			// culture, so numbers and dates do not depend on the machine locale, while UI
			// resources use en-US.
			CultureInfo.DefaultThreadCurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
			CultureInfo.DefaultThreadCurrentUICulture = new CultureInfo("en-US");

            // The console gets a short time-only template, while the persistent file keeps full
            // timestamps with offset, rolls at 5 MiB (5 × 1024 × 1024 = 5242880 bytes) and keeps
            // at most 20 files.
            Log.Logger = new LoggerConfiguration()
			   .Enrich.FromLogContext()
			   .WriteTo.Console(outputTemplate: "[{Timestamp:HH:mm:ss} {Level:u3}] {Message:lj}{NewLine}{Exception}")
			   .WriteTo.PersistentFile(SysConsts.StarterLogFile,
			       outputTemplate: "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level:u3}] {Message:lj}{NewLine}{Exception}",
			       fileSizeLimitBytes: 5242880L,
			       rollOnFileSizeLimit: true,
			       retainedFileCountLimit: 20)
			   .CreateLogger();

            GlobalExceptionHandler.Subscribe();

            AnsiConsole.Write(new FigletText("LanriNor WebApp Starter") { Color = Color.CadetBlue });
            PrintWarning();

            AnsiConsole.WriteLine();
            AnsiConsole.WriteLine();

            string defaultUrl = string.Empty;
            // Ten ports are tried, 2202 through 2211.
            int defaultPort = 2202;

            bool started = false;
            for (int i = defaultPort; i < defaultPort + 10; i++)
            {
                try
                {
                    defaultUrl = $"http://localhost:{i}";
                    // StartServerAsync awaits the running server, so it returns only after the
                    // host shuts down, and reaching the next line means a run ended without an
                    // exception.
                    await StartServerAsync(args, defaultUrl);
                    started = true;
                    break;
                }
                catch (Exception)
                {
                    // Any exception from the attempt gets this message, not only a port conflict,
                    // and the next port is tried.
                    AnsiConsole.MarkupLine($"[yellow]Failed to start application on port {i}, it is already used by other application.[/]");
                    continue;
                }
            }

            if (!started)
            {
                AnsiConsole.WriteLine();
                AnsiConsole.MarkupLine("[yellow]Auto port selector failed to start application, please specify a port number manually.[/]");
            }

            // There is no limit on manual attempts, and the loop ends only when a run returns
            // without an exception.
            while (!started)
            {
                var port = await AnsiConsole.AskAsync<int>("Please input another [green]port[/]:");

                defaultUrl = $"http://localhost:{port}";

                try
                {
                    AnsiConsole.MarkupLine($"Trying to start application. url = [green]{defaultUrl}[/]");
                    AnsiConsole.WriteLine();
                    await StartServerAsync(args, defaultUrl);
                }
                catch (Exception ex)
                {
                    AnsiConsole.MarkupLine($"[yellow]Port may already been used by other application:[/]");
                    // Unlike the automatic loop, the full exception is printed so the user can see
                    // why the chosen port failed.
                    AnsiConsole.WriteException(ex);
                    AnsiConsole.WriteLine();
                    PrintWarning();
                    AnsiConsole.WriteLine();
                    continue;
                }

                // Reached only after StartServerAsync returned normally, that is, after the server
                // stopped.
                break;
            }
        }

        /// <summary>
        /// Process.Start with a bare URL fails when UseShellExecute is false, which is the .NET
        /// Core default. In that case a platform launcher is used instead. On any other OS, or on
        /// Linux without xdg-open, nothing is opened and the server runs on.
        /// </summary>
        private static void OpenBrowser(string url)
        {
            try
            {
                Process.Start(url);
            }
            catch (Exception)
            {
                if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
                {
                    Process.Start(new ProcessStartInfo("cmd", $"/c start {url}"));
                }
                else if (RuntimeInformation.IsOSPlatform(OSPlatform.Linux))
                {
                    try
                    {
                        Process.Start("xdg-open", url);
                    }
                    catch (Exception)
                    {
                    }
                }
                else if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
                {
                    Process.Start("open", url);
                }
            }
        }

        /// <summary>
        /// A new builder and app are created on every call, and the app is disposed in the finally
        /// block whether the run succeeds or throws, so a failed port attempt releases its host
        /// before the next try.
        /// </summary>
        private static async Task StartServerAsync(string[] args, string url)
        {
            WebApplicationBuilder builder = WebApplication.CreateBuilder(args);

            // Removing the default providers sends framework logs only through Serilog, registered
            // on the next line, so they are not written to the console twice.
            builder.Logging.ClearProviders().EnableEnrichment();
            builder.Host.UseSerilog();

            builder.AddApplicationMetadata(ApplicationMetadata.Metadata);

            builder.Services.AddRazorPages();
            builder.Services.AddControllersWithViews();
            builder.Services.AddServerSideBlazor();
            builder.Services.AddDevExpressBlazor();
            builder.Services.AddMudServices();
            // Consumers get this primary handler only when they ask IHttpClientFactory for the
            // client named "Starter".
            builder.Services.AddHttpClient("Starter").ConfigurePrimaryHttpMessageHandler(() => new HttpClientHandler());

			// These are singletons, so one instance of each serves every Blazor circuit for the
			// life of this app instance.
			builder.Services.AddSingleton<ILogEvents, LogEvents>();
			builder.Services.AddSingleton<IPipelineServer, PipelineServer>();
			builder.Services.AddSingleton<IPipelineClient, PipelineClient>();

			builder.Services.AddLocalization();

			builder.Services.AddDocumentSite();
            builder.Services.AddClientConfiguration(builder.Configuration);

			var app = builder.Build();
            try
            {
                app.UseStaticFiles();
                app.UseRouting();
                app.MapBlazorHub();
                // Any request that no other endpoint matches is served by the _Host page, which
                // hosts the Blazor app.
                app.MapFallbackToPage("/_Host");
                // The MapWhen predicate below excludes this path, because its branch would
                // otherwise take the request and look for the file in wwwroot/Docs.
                app.MapGet("/Docs/How-to-use-IIS", () => Results.File(ServerUtils.HowToUseIISPdfFile, "application/pdf"));
                // GET requests under /docs, in any casing, are diverted to a branch that serves
                // only static files. For example, GET /Docs/guide/index.html has /docs moved into
                // the path base by UsePathBase and is looked up as /guide/index.html in
                // wwwroot/Docs.
                app.MapWhen(ctx =>
                {
                    if (HttpMethods.IsGet(ctx.Request.Method))
                    {
                        if (ctx.Request.Path.HasValue)
                        {
                            return ctx.Request.Path.StartsWithSegments("/docs", StringComparison.OrdinalIgnoreCase)
                                && !ctx.Request.Path.StartsWithSegments("/Docs/How-to-use-IIS", StringComparison.OrdinalIgnoreCase);
                        }
                    }
                    // Non-GET requests and requests with no path stay on the main pipeline.
                    return false;
                }, y =>
                {
                    var docsDir = Path.Combine(ServerUtils.ServerDir, "wwwroot", "Docs");
                    y.UsePathBase("/docs");
                    y.UseStaticFiles(new StaticFileOptions
                    {
                        FileProvider = new PhysicalFileProvider(Path.GetFullPath(docsDir)),
                    });
                });
                // Settings are read on each request, and the redirect goes to the first binding of
                // the enabled host mode with /swagger appended. With no bindings, the redirect
                // target is an empty string.
                app.MapGet("/swagger", () =>
                {
                    var settings = ServerUtils.LoadSettings();
                    var url = string.Empty;

                    if (settings.UseWindowsIIS)
                    {
                        url = settings.IISHost.Bindings.Count == 0 ? string.Empty : settings.IISHost.Bindings[0].ToUrl() + "/swagger";
                    }
                    else
                    {
                        url = settings.SelfHost.Bindings.Count == 0 ? string.Empty : settings.SelfHost.Bindings[0].ToSelfHostUrl() + "/swagger";
                    }
                    
                    return Results.Redirect(url);
                });

                // The static utility classes get their loggers from this app's factory, so their
                // output goes through Serilog. Each attempt replaces the loggers set by the
                // previous app.
                var loggerFactory = app.Services.GetRequiredService<ILoggerFactory>();
                
                SelfHostUtils.Logger = loggerFactory.CreateLogger("SelfHostUtils");
                IISUtils.Logger = loggerFactory.CreateLogger("IISUtils");
                ServerUtils.Logger = loggerFactory.CreateLogger("ServerUtils");
                DbUtils.Logger = loggerFactory.CreateLogger("DbUtils");

                // The run task is started but not awaited, so the browser is opened while the host
                // starts up.
                var runTask = app.RunAsync(url);

                OpenBrowser(url);

                // Completes when the host shuts down. A startup failure is rethrown here and
                // reaches Main after the finally block disposes the app.
                await runTask;
            }
            finally
            {
                ((IDisposable)app).Dispose();
            }
        }

        /// <summary>
        /// Printed at startup and again after each failed manual port attempt.
        /// </summary>
        private static void PrintWarning()
		{
			AnsiConsole.MarkupLine("[olive]- Please use a modern browser like edge/chrome/firefox to open the url below.[/]");
			AnsiConsole.MarkupLine("[olive]- After you finished your administration work, feel free to close this application.[/]");
			AnsiConsole.MarkupLine("[olive]- Please do not expose this service publicly for security reasons.[/]");
		}
    }
}
