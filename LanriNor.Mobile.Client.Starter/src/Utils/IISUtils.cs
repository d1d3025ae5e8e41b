/*
 * Manages IIS sites and app pools through Microsoft.Web.Administration and returns ErrorOr results
 * instead of throwing. Each method hands a lambda to Run, which opens a new ServerManager,
 * disposes it afterwards and turns any exception into an Unexpected error. That error is logged to
 * the static Logger and, when logEvents is given, published there too. A missing site or pool
 * comes back as a NotFound error without an exception, and changes are committed inside each call.
 */
using ErrorOr;
using Microsoft.Web.Administration;
using LanriNor.Mobile.Client.Starter.Application.Data;
using LanriNor.Mobile.Client.Starter.Application.Events;
using LanriNor.Mobile.Client.Starter.Extensions;
using LanriNor.Mobile.Shared.Domain;
using ILogger = Microsoft.Extensions.Logging.ILogger;

namespace LanriNor.Mobile.Client.Starter.Utils;

internal static class IISUtils
{
    /// <summary>
    /// While null, failures are not logged here, only published to logEvents.
    /// </summary>
    public static ILogger? Logger { get; set; }

    /// <summary>
    /// The check methods pass no logEvents, so their failures reach only Logger.
    /// </summary>
    public static ErrorOr<Success> CheckAppPoolAvailability(string appPoolName) =>
        Run(null, $"Check app pool {appPoolName}", sm => sm.ApplicationPools[appPoolName] is null ? NotFound("App pool", appPoolName) : Result.Success);

    public static ErrorOr<Success> CheckSiteAvailability(string siteName) =>
        Run(null, $"Check site {siteName}", sm => sm.Sites[siteName] is null ? NotFound("Site", siteName) : Result.Success);

    public static ErrorOr<Success> RemoveAppPool(ILogEvents logEvents, string appPoolName) =>
        Run(logEvents, $"Remove app pool {appPoolName}", sm =>
        {
            var pool = sm.ApplicationPools[appPoolName];
            if (pool is null) return NotFound("App pool", appPoolName);
            sm.ApplicationPools.Remove(pool);
            sm.CommitChanges();
            logEvents.Publish($"[IIS] App pool removed: {appPoolName}");
            return Result.Success;
        });

    public static ErrorOr<Success> RemoveWebsite(ILogEvents logEvents, string siteName) =>
        Run(logEvents, $"Remove site {siteName}", sm =>
        {
            var site = sm.Sites[siteName];
            if (site is null) return NotFound("Site", siteName);
            sm.Sites.Remove(site);
            sm.CommitChanges();
            logEvents.Publish($"[IIS] Site removed: {siteName}");
            return Result.Success;
        });

    /// <summary>
    /// Creates or updates the app pool and the site (both named after the site) over the server folder and starts them.
    /// </summary>
    public static ErrorOr<Success> StartWebsite(ILogEvents logEvents, IISHostSettings settings) =>
        Run(logEvents, $"Start site {settings.SiteName}", sm =>
        {
            // The app pool takes the site's name and is created when missing.
            var pool = sm.ApplicationPools[settings.SiteName] ?? sm.ApplicationPools.Add(settings.SiteName);
            // An empty runtime version is IIS's "No Managed Code" setting for the pool.
            pool.ManagedRuntimeVersion = string.Empty;
            // Without an account, the pool keeps its current identity, or the default identity if
            // it is new.
            if (!string.IsNullOrWhiteSpace(settings.Account))
            {
                pool.ProcessModel.IdentityType = ProcessModelIdentityType.SpecificUser;
                pool.ProcessModel.UserName = settings.Account;
                pool.ProcessModel.Password = settings.Password;
            }
            var site = sm.Sites[settings.SiteName];
            if (site is null)
            {
                // A new site gets ServerUtils.ServerDir as its folder and a binding on the first
                // configured port, or 80. That binding is cleared at once, so the block below
                // writes the configured ones.
                site = sm.Sites.Add(settings.SiteName, ServerUtils.ServerDir, settings.Bindings.FirstOrDefault()?.Port ?? 80);
                site.Bindings.Clear();
            }
            // Existing bindings are kept unless ResetBindings is set or the site has none.
            if (settings.ResetBindings || site.Bindings.Count == 0)
            {
                site.Bindings.Clear();
                foreach (var binding in settings.ToSiteBindings())
                {
                    // A binding with a certificate hash uses the overload with store name and SSL
                    // flags; the others take only binding information and protocol.
                    if (binding.CertificateHash is null)
                        site.Bindings.Add(binding.BindingInformation, binding.Protocol);
                    else
                        site.Bindings.Add(binding.BindingInformation, binding.CertificateHash, binding.CertificateStoreName!, binding.SslFlags ?? SslFlags.None);
                }
            }
            // The site is pointed at the pool before both are started and the changes committed.
            site.ApplicationDefaults.ApplicationPoolName = pool.Name;
            pool.Start();
            site.Start();
            sm.CommitChanges();
            logEvents.Publish($"[IIS] Site started: {settings.SiteName} ({settings.ToUrls()})");
            return Result.Success;
        });

    public static ErrorOr<Success> StopWebsite(ILogEvents logEvents, string siteName) =>
        Run(logEvents, $"Stop site {siteName}", sm =>
        {
            var site = sm.Sites[siteName];
            if (site is null) return NotFound("Site", siteName);
            site.Stop();
            // Stops the pool the site's applications use by default, if that pool exists.
            sm.ApplicationPools[site.ApplicationDefaults.ApplicationPoolName]?.Stop();
            sm.CommitChanges();
            logEvents.Publish($"[IIS] Site stopped: {siteName}");
            return Result.Success;
        });

    /// <summary>
    /// All not-found results share the code "General.NotFound" and differ only in their
    /// description.
    /// </summary>
    private static Error NotFound(string kind, string name) => Error.NotFound("General.NotFound", $"{kind} not found: {name}");

    private static ErrorOr<Success> Run(ILogEvents? logEvents, string action, Func<ServerManager, ErrorOr<Success>> func)
    {
        try
        {
            // A new ServerManager for each call, disposed when the lambda returns or throws.
            using var serverManager = new ServerManager();
            return func(serverManager);
        }
        catch (Exception ex)
        {
            Logger?.LogError(ex, "{Action} failed", action);
            logEvents?.Publish($"[IIS] {action} failed: {ex.Message}");
            return ex.ToErrorOrError<Success>(ErrorType.Unexpected);
        }
    }
}
