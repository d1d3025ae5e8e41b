/*
 * Starts the service host. It makes sure the working folders exist and builds configuration, where
 * later sources override earlier ones: command line over environment, environment over the custom
 * folders json, and that over the Starter's ini and json. It sets up logging and registers the
 * services of the API, the notification hub, the server-rendered client under /light, the
 * WebAssembly client under /client and the docs site, then wires the middleware and endpoints.
 * Before the host runs, it connects to the Starter's pipeline within a timeout, reports starting,
 * prepares the two databases and runs the initialization steps in order. Started and stopping are
 * reported from the host's lifetime events.
 */
using CorrelationId;
using Microsoft.Extensions.AmbientMetadata;
using Serilog;
using SqlServerStandIn;
using LanriNor.Mobile.Client.Application.Features;
using LanriNor.Mobile.Client.Application.Pocos.Authentication;
using LanriNor.Mobile.Client.Docs;
using LanriNor.Mobile.Client.Infrastructure.Services;
using LanriNor.Mobile.Client.UI.Features;
using LanriNor.Mobile.Client.UI.Features.States;
using LanriNor.Mobile.Client.UI.Pages.Authentication;
using LanriNor.Mobile.Client.UI.Pages.Authentication.Validators;
using FluentValidation;
using LanriNor.Mobile.Service.API.Extensions;
using LanriNor.Mobile.Service.API.Features;
using LanriNor.Mobile.Service.API.Middlewares;
using LanriNor.Mobile.Service.Application.Services;
using LanriNor.Mobile.Service.Application.Startup;
using LanriNor.Mobile.Service.Infrastructure.Notifications;
using LanriNor.Mobile.Service.Infrastructure.Persistence;
using LanriNor.Mobile.Shared;
using Microsoft.AspNetCore.Rewrite;
using MudBlazor.Services;
using ClientInfrastructure = LanriNor.Mobile.Client.Infrastructure.ServiceCollectionExtensions;
using ServiceInfrastructure = LanriNor.Mobile.Service.Infrastructure.ServiceCollectionExtensions;

// Runs first, before logging or the host exist, so these folders are in place for everything set
// up below.
foreach (var folder in new[] { SysConsts.LogFolder, SysConsts.SoundsFolder, SysConsts.TempReportFolder })
{
    StartupHelper.EnsureFolder(folder);
}

// With the content root at the binaries folder, the relative configuration file paths below
// resolve there rather than in the process's working directory.
var builder = WebApplication.CreateBuilder(new WebApplicationOptions
{
    Args = args,
    ContentRootPath = AppContext.BaseDirectory
});
// Static web assets (the _content files of referenced projects) are otherwise served only in
// Development; this enables them in every environment.
builder.WebHost.UseStaticWebAssets();
// The Starter writes the ini (urls, AppSettings); the user folders come from the Starter's json and
// the one the System controller writes.
builder.Configuration
    .AddIniFile(SysConsts.ProductionAppSettingsFile, optional: true, reloadOnChange: false)
    .AddJsonFile(SysConsts.UserFoldersAppSettingsFile, optional: true, reloadOnChange: false)
    .AddJsonFile(SysConsts.UserFoldersCustomAppSettingsFile, optional: true, reloadOnChange: true)
    .AddEnvironmentVariables()
    .AddCommandLine(args);

// Levels and overrides come from configuration first; then each event gets the log context and
// thread id, and is written to the console and to the server log file.
builder.Host.UseSerilog((context, configuration) => configuration
    .ReadFrom.Configuration(context.Configuration)
    .Enrich.FromLogContext()
    .Enrich.With<ThreadIdEnricher>()
    .WriteTo.Console()
    .WriteTo.File(SysConsts.ServerLogFile,
        outputTemplate: "{Timestamp:yyyy-MM-dd HH:mm:ss.fff} [{Level:u3}] [{ThreadId}] {Message:lj}{NewLine}{Exception}"));

builder.AddApplicationMetadata(new ApplicationMetadata
{
    ApplicationName = SysConsts.ServerApiName,
    BuildVersion = SysConsts.AppVersion
});
builder.Services.AddServiceDefaults(builder.Configuration);
ServiceInfrastructure.AddInfrastructure(builder.Services, builder.Configuration);
// The client's services are registered for rendering in this process, not as WebAssembly.
ClientInfrastructure.AddInfrastructure(builder.Services, builder.Configuration, isWasm: false);
// The server-rendered client (/light) calls this service's API on the address of its request, as the
// user its sign-in cookie carries.
builder.Services.AddScoped<IApplicationContext>(services =>
{
    var context = services.GetRequiredService<IHttpContextAccessor>().HttpContext;
    return new ApplicationContext
    {
        BaseUrl = context is null ? string.Empty : $"{context.Request.Scheme}://{context.Request.Host}/",
        IsWasm = false,
        CurrentUser = context?.User.Identity?.IsAuthenticated == true ? new User(context.User.Claims) : null
    };
});
// Each created client points at the address of the current request and forwards its Cookie header,
// so the API call runs as the same signed-in user. UseCookies is false because the primary handler
// is pooled and shared across requests; a cookie container of its own would mix users' cookies.
builder.Services.AddHttpClient("mobile-api", (services, client) =>
{
    var request = services.GetRequiredService<IHttpContextAccessor>().HttpContext?.Request;
    // Without a request the client has no base address, so a relative request URI fails.
    if (request is null)
        return;
    client.BaseAddress = new Uri($"{request.Scheme}://{request.Host}/");
    client.DefaultRequestHeaders.TryAddWithoutValidation("Cookie", request.Headers.Cookie.ToString());
}).ConfigurePrimaryHttpMessageHandler(() => new HttpClientHandler { UseCookies = false });
builder.Services.AddServerSideBlazor();
builder.Services.AddMudServices();
builder.Services.AddAntDesign();
// In server-side Blazor, scoped services live once per circuit, so each /light user gets their own
// instance.
builder.Services.AddScoped<GeneralLoadingState>();
builder.Services.AddScoped<PagePathService>();
builder.Services.AddScoped<ImageProcessingService>();
builder.Services.AddScoped<ReportingApi>();
builder.Services.AddScoped<IValidator<LoginViewModel>, LoginViewModelValidator>();
builder.Services.AddDocumentSite();
builder.Services
    .AddNotificationService()
    .AddSystemHealthChecks()
    .AddSystemSwagger()
    .AddSystemApiVersioning()
    .AddLanriNorIpcServices();
// One shared source for the whole process; cancelling it stops the application (see the
// registration after Build).
builder.Services.AddSingleton<CancellationTokenSource>();
builder.Services.AddSingleton<PipelineServerApi>();
// The flag is read when the singleton is first resolved; a missing key gives false.
builder.Services.AddSingleton(_ => new PipelineClientApi(_.GetRequiredService<ILogger<PipelineClientApi>>())
{
    IsPipelineAllowed = builder.Configuration.GetValue<bool>("AppSettings:UsePipelineCommunication")
});

var app = builder.Build();

// Outermost, so it sees exceptions from every middleware and endpoint after it.
app.UseMiddleware<ExceptionCatchMiddleware>();
app.UseCorrelationId();
app.UseResponseCompression();
app.UseResponseCaching();
app.UseMiddleware<CacheHeaderByQueryMiddleware>();
// The client's pages load the shared _content assets (and /light the client's JS initializers)
// relative to their base, /client/ or /light/.
app.UseRewriter(new RewriteOptions()
    .AddRewrite("^(?:client|light)/(_content/.*)", "$1", skipRemainingRules: true)
    .AddRewrite("^light/(client/_framework/.*)", "$1", skipRemainingRules: true));
// Serves the WebAssembly framework files under /client. It runs after the rewriter, so
// /light/client/_framework/… is served here as /client/_framework/….
app.UseBlazorFrameworkFiles("/client");
app.UseStaticFiles();
app.UseRouting();
app.UseCors();
// Authentication has to come before log enrichment and authorization, which both read the
// signed-in user.
app.UseAuthentication();
app.UseLogEnrichmentAfterAuthentication();
app.UseAuthorization();
app.UseSwaggerUi();
app.MapControllers();
app.MapHub<NotificationHub>("/hubs/notifications");
app.MapHealthChecks("/" + SysConsts.HealthCheck_Path);
// The /light client's circuit connects here, and any other /light path renders the Light page.
app.MapBlazorHub("/light/_blazor");
app.MapFallbackToPage("/light/{**path}", "/Light");
// The docs site (its own root, routed from the site root as SysConsts.RMPDocsRouteSegment puts it).
app.MapBlazorHub();
// No catch-all parameter: only the exact docs segment falls back to the Docs page.
app.MapFallbackToPage("/" + SysConsts.RMPDocsRouteSegment, "/Docs");
// The nonfile constraint keeps paths with a file extension from getting index.html, so a missing
// asset returns 404 rather than HTML.
app.MapFallbackToFile("/client/{*path:nonfile}", "client/index.html");
app.MapGet("/", () => Results.Redirect("/light"));

var pipelineClient = app.Services.GetRequiredService<PipelineClientApi>();
var stopTokenSource = app.Services.GetRequiredService<CancellationTokenSource>();
// Cancelling the shared token source anywhere in the process stops the host.
stopTokenSource.Token.Register(() => app.Lifetime.StopApplication());
// The default is 10 seconds when AppSettings:StarterPipelineConnectTimeoutInSeconds is not set.
using (var timeout = new CancellationTokenSource(TimeSpan.FromSeconds(
           builder.Configuration.GetValue("AppSettings:StarterPipelineConnectTimeoutInSeconds", 10))))
{
    await pipelineClient.ConnectAsync(timeout.Token);
}
// The host is not running yet; the stopping token only lets a shutdown cut this call short.
await pipelineClient.SendStartingAsync(app.Lifetime.ApplicationStopping);

// The context factories resolve from this scope, so both calls must finish before the scope and
// its contexts are disposed. The WTData call also gets the wtdata.sql and galvidex.sql scripts
// from the seed folder beside the binaries.
using (var scope = app.Services.CreateScope())
{
    var seeds = Path.Combine(AppContext.BaseDirectory, "StandInSeed");
    StandInDatabase.EnsureCreated(app.Services.GetRequiredKeyedService<string>("WTData"),
        () => scope.ServiceProvider.GetRequiredService<WTDataDbContext>(),
        Path.Combine(seeds, "wtdata.sql"), Path.Combine(seeds, "galvidex.sql"));
    StandInDatabase.EnsureCreated(app.Services.GetRequiredKeyedService<string>("WTWebData"),
        () => scope.ServiceProvider.GetRequiredService<WTRmpDbContext>());
}
// These steps run one after another before the server listens, with the schema migration first.
var initialization = app.Services.GetRequiredService<IInitializationService>();
await initialization.MigrateRmpDatabaseSchemaAsync();
await initialization.InitializeDashboardsAsync();
await initialization.DoDataMigrationsAsync();
await initialization.ConfigureFolderPathDefaultsAsync();
await initialization.DeploySoundFilesAsync();

// ApplicationStarted fires once the server listens. The started message is not awaited, so its
// failure is not observed here.
app.Lifetime.ApplicationStarted.Register(() =>
{
    app.Services.GetRequiredService<PipelineServerApi>().Start();
    _ = pipelineClient.SendStartedAsync(CancellationToken.None);
});
// Lifetime callbacks are synchronous, so shutdown blocks until the stopping message is sent.
app.Lifetime.ApplicationStopping.Register(() => pipelineClient.SendStoppingAsync(CancellationToken.None).GetAwaiter().GetResult());

await app.RunAsync();

public partial class Program;
