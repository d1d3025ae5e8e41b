/*
 * Static helpers a starter uses to find and check the local LanriNor server. They read installed
 * versions from the registry and file version data, find the running API and IPC processes under
 * the install directory, pick a local IPv4 address, check Windows credentials, test TCP port use
 * and poll the server's /healthz endpoint. They also save and load settings, storing the IIS and
 * database passwords AES-encrypted in the config cache with the key in
 * SysConsts.DataManipulationData. All paths are static readonly fields built from the executing
 * assembly's folder, and most methods turn exceptions into ErrorOr errors or null rather than
 * throwing.
 */
using System.Diagnostics;
using System.DirectoryServices.AccountManagement;
using System.Net;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Text.Json;
using ErrorOr;
using LanriNor.Mobile.Client.Starter.Application.Data;
using LanriNor.Mobile.Client.Starter.Application.Events;
using LanriNor.Mobile.Client.Starter.Models;
using LanriNor.Mobile.Shared;
using LanriNor.Mobile.Shared.Domain;
using LanriNor.Mobile.Shared.Infrastructure;
using Microsoft.Extensions.Logging;

namespace LanriNor.Mobile.Client.Starter.Utils;

internal static class ServerUtils
{

    /// <summary>
    /// Null until a caller assigns it. Every use goes through ?. and IsEnabled, so with no logger
    /// set, logging simply stops and nothing fails.
    /// </summary>
    public static ILogger Logger { get; set; }

    /// <summary>
    /// Get active LanriNor version from files in registry
    /// </summary>
    /// <returns></returns>
    public static ErrorOr<string> GetActiveLanriNorVersion(ILogEvents logEvents)
    {
        try
        {
            // Get installation directory from registry
            string installDir = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\LanriNor\LanriNor")?.GetValue("WTInstallDir")?
                .ToString();
            // A missing subkey, a missing value or a blank value all end up here, because the ?.
            // chain yields null for the first two.
            if (string.IsNullOrWhiteSpace(installDir))
            {
                return Error.NotFound("General.NotFound", @"LanriNor installation directory not found in registry: CurrentUser->Software->LanriNor->LanriNor->WTInstallDir");
            }

            // Determine active executable
            string exePath = Path.Combine(installDir, "LanriNor.exe");
            if (!File.Exists(exePath))
            {
                return Error.NotFound("General.NotFound", $"LanriNor.exe not found in installation directory: {exePath}");
            }

            // The version comes from the executable's version resource, not from the registry.
            // Only exceptions are logged and published; the two NotFound results above are
            // returned silently.
            return FileVersionInfo.GetVersionInfo(exePath).FileVersion;
        }
        catch (Exception ex)
        {
            if (Logger?.IsEnabled(LogLevel.Error) == true)
            {
                Logger.LogError(ex, ex.Message);
            }

            // logEvents may be null here, unlike in CheckSystemInitStatusAsync, which calls
            // Publish on it directly.
            logEvents?.Publish($"Failed to get active LanriNor version: {ex.Message}");
            return ex.ToErrorOrError<string>(ErrorType.Unexpected);
        }
    }

    /// <summary>
    /// Get API service process
    /// </summary>
    /// <returns></returns>
    public static Process GetApiServiceProcess()
    {
        Process instance = null;
        try
        {
            // A process matches by name and by a substring test of its main module path against
            // InstallDir, so an install at C:\Apps\X matches C:\Apps\X\Server\name.exe. Reading
            // MainModule can throw for some processes, and any exception stops the whole scan and
            // yields null.
            instance = Process.GetProcessesByName(SysConsts.ServerApiName)
                .FirstOrDefault(x => x.MainModule != null && x.MainModule.FileName.Contains(InstallDir));
        }
        catch (Exception ex)
        {
            if (Logger?.IsEnabled(LogLevel.Error) == true)
            {
                Logger.LogError(ex, "Get API service process failed");
            }
        }

        return instance;
    }

    /// <summary>
    /// Get ipc service process
    /// </summary>
    /// <returns></returns>
    public static Process GetIpcServiceProcess()
    {
        Process instance = null;
        try
        {
            // Same matching rule as the API lookup. Any exception during the scan ends the search
            // and the method returns null. Under Mono the process is "mono" and its command line names the exe.
            instance = Process.GetProcessesByName(SysConsts.IpcServerName)
                .FirstOrDefault(x => x.MainModule != null && x.MainModule.FileName.Contains(InstallDir))
                ?? Process.GetProcessesByName("mono").FirstOrDefault(x => File.ReadAllText($"/proc/{x.Id}/cmdline").Contains(IpcServerPath));
        }
        catch (Exception ex)
        {
            // Reading /proc/{id}/cmdline for the mono fallback only works where procfs exists. Any
            // failure there ends in this catch, just like a failure in the name lookup.
            if (Logger?.IsEnabled(LogLevel.Error) == true)
            {
                Logger.LogError(ex, "Get IPC service process failed");
            }
        }

        return instance;
    }

    /// <summary>
    /// Get local ip v4
    /// </summary>
    /// <returns></returns>
    public static ErrorOr<string> GetLocalIP()
    {
        try
        {
            // The first Ethernet or Wi-Fi adapter in enumeration order with any IPv4 unicast
            // address wins. Adapter up or down state is not checked, and loopback and other
            // adapter types are skipped.
            foreach (var item in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (item.NetworkInterfaceType == NetworkInterfaceType.Ethernet ||
                    item.NetworkInterfaceType == NetworkInterfaceType.Wireless80211)
                {
                    var ipv4Address = item.GetIPProperties().UnicastAddresses
                        .FirstOrDefault(ip => ip.Address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork);

                    if (ipv4Address != null)
                    {
                        return ipv4Address.Address.ToString();
                    }
                }
            }

            return Error.NotFound("General.NotFound", "No network adapters with an IPv4 address in the system.");
        }
        catch (Exception ex)
        {
            // Exceptions are reported as NotFound carrying the exception message, not as
            // Unexpected, and they are not logged.
            return Error.NotFound("General.NotFound", ex.Message);
        }
    }

    /// <summary>
    /// Check windows credential
    /// </summary>
    /// <param name="username"></param>
    /// <param name="password"></param>
    /// <returns></returns>
    public static ErrorOr<bool> CheckWindowsCredential(string username, string password)
    {
        try
        {
            // create a "principal context" - e.g. your domain (could be local machine, too)
            using (var pc = new PrincipalContext(ContextType.Machine))
            {
                // Contexts are tried in order: local machine accounts, then the domain, then an
                // application directory. The first one that accepts the credentials returns true.
                if (pc.ValidateCredentials(username, password))
                {
                    return true;
                }

                // If constructing or querying the domain context throws, for example when there is no
                // domain, the result is an error rather than false, even though the machine check
                // already ran.
                using (var pc2 = new PrincipalContext(ContextType.Domain))
                {
                    // Only an exception from the application directory context is mapped to false;
                    // any other exception becomes an Unexpected error in the outer catch.
                    if (pc2.ValidateCredentials(username, password))
                    {
                        return true;
                    }

                    try
                    {
                        using (var pc3 = new PrincipalContext(ContextType.ApplicationDirectory))
                        {
                            return pc3.ValidateCredentials(username, password);
                        }
                    }
                    catch (ArgumentException)
                    {
                        // No application directory name is configured, so it cannot accept them.
                        return false;
                    }
                }
            }
        }
        catch (Exception ex)
        {
            if (Logger?.IsEnabled(LogLevel.Error) == true)
            {
                Logger.LogError(ex, "Check windows credential failed");
            }

            return ex.ToErrorOrError<bool>(ErrorType.Unexpected);
        }
    }

    /// <summary>
    /// Only TCP is checked, and UDP use of the port is ignored. The result is a snapshot, so the
    /// port can be taken before the caller binds it. For example, a listener on port 5000 makes
    /// CheckPortAvailable(5000) return false.
    /// </summary>
    public static bool CheckPortAvailable(int port)
    {
        // Returns true when none of the entries from GetActiveTcpConnections or GetActiveTcpListeners uses this local port.
        bool available = IPGlobalProperties.GetIPGlobalProperties()
            .GetActiveTcpConnections()
            .All(x => x.LocalEndPoint.Port != port)
            && IPGlobalProperties.GetIPGlobalProperties()
            .GetActiveTcpListeners()
            .All(x => x.Port != port);

        // True only when both checks pass; the && skips the listener query once a connection
        // already uses the port.
        return available;
    }

    /// <summary>
    /// 为 HttpClient 构建 URI 安全的主机名。
    /// 如果是根地址通配符 '*', 替换为 'localhost'
    /// </summary>
    public static string SafeHostForHttpClient(string host)
    {
        // 如果是带有端口或路径的复杂类型可根据需要扩展，此处只处理基础的替换
        // 如果 URL 是 http://*:2025，处理后变为 http://localhost:2025
        return host.Replace("*", "localhost");
    }

    /// <summary>
    /// Check system init status
    /// </summary>
    /// <param name="logEvents"></param>
    /// <param name="httpClientFactory"></param>
    /// <param name="host"></param>
    /// <param name="timeoutSeconds"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    public static async Task<ErrorOr<Success>> CheckSystemInitStatusAsync(ILogEvents logEvents, IHttpClientFactory httpClientFactory, string host, int timeoutSeconds, CancellationToken cancellationToken)
    {
        var checkUrl = SafeHostForHttpClient(host);

        if (Logger?.IsEnabled(LogLevel.Information) == true)
        {
            Logger.LogInformation("Send request to check server status: {Url}", checkUrl);
        }

        logEvents.Publish($"[SYS] Checking API service health status, url: {checkUrl}");

        // Apply timeout for send & read step only
        TimeSpan timeout = TimeSpan.FromSeconds(timeoutSeconds);
        // Caller cancellation or the timeout cancels the send through the linked token, and the
        // catch reports it as an Unexpected error.
        using var sendTimeoutCtx = new CancellationTokenSource(timeout);
        using var sendCtx = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken, sendTimeoutCtx.Token);

        using var httpClient = httpClientFactory.CreateClient("Starter");
        using var request = new HttpRequestMessage(HttpMethod.Get, $"{checkUrl}/healthz");
        // HttpClient.Timeout rejects zero or negative spans, and this assignment is outside the
        // try, so timeoutSeconds must be positive or the exception reaches the caller.
        httpClient.Timeout = TimeSpan.FromSeconds(timeoutSeconds);
        try
        {
            {
                var response = await httpClient.SendAsync(request, sendCtx.Token);
                // Only 200 counts as healthy; any other status, including other 2xx codes, is
                // treated as a failure.
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    if (Logger?.IsEnabled(LogLevel.Information) == true)
                    {
                        Logger.LogInformation("Server init status check succeeded.");
                    }

                    return Result.Success;
                }

                if (Logger?.IsEnabled(LogLevel.Error) == true)
                {
                    Logger.LogError("Server init status check failed. StatusCode: {StatusCode}", response.StatusCode);
                }

                // A new timeout source gives the body read its own full span rather than whatever
                // is left of the send's. With timeoutSeconds 10, the read gets up to 10 seconds of
                // its own.
                using var readTimeoutCtx = new CancellationTokenSource(timeout);
                using var readCtx = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken, readTimeoutCtx.Token);
                var bodyContent = await response.Content.ReadAsStringAsync(readCtx.Token);
                if (Logger?.IsEnabled(LogLevel.Error) == true)
                {
                    Logger.LogError("Server init status check failed. StatusCode: {StatusCode}, Content: {Content}", response.StatusCode, bodyContent);
                }

                // The response body becomes the error description, so the server's failure text
                // reaches the caller.
                return Error.Unexpected("General.Unexpected", bodyContent);
            }
        }
        catch (Exception e)
        {
            if (Logger?.IsEnabled(LogLevel.Error) == true)
            {
                Logger.LogError(e, "Check system init status failed");
            }

            return e.ToErrorOrError<Success>(ErrorType.Unexpected);
        }
    }

    /// <summary>
    /// Uses the same key SaveSettings encrypts with, so a save followed by a load gets the
    /// plaintext passwords back.
    /// </summary>
    public static Settings LoadSettings() => LoadSettings(SysConsts.DataManipulationData);

    /// <summary>
    /// Writes the service's ini and user-folder settings, and the V4 cache with the IIS and database passwords
    /// encrypted as LoadSettings() reads them.
    /// </summary>
    public static void SaveSettings(Settings settings, SystemSettings systemSettings)
    {
        // Creating ServerDir first lets the writes succeed on a fresh install. The files are
        // written in order and nothing is caught, so if a later write throws, the earlier files
        // stay written.
        Directory.CreateDirectory(ServerDir);
        File.WriteAllLines(SettingsFile, settings.ToIni(systemSettings));
        File.WriteAllText(UserFoldersSettingsFile, JsonSerializer.Serialize(settings.ToUserFoldersSettings()));
        var key = SysConsts.DataManipulationData;
        // The with expressions build new records, so the caller's settings keep their plaintext
        // passwords. Null passwords are encrypted as empty strings.
        File.WriteAllText(SysConsts.AppConfigCacheFile, (settings with
        {
            IISHost = settings.IISHost with { Password = AesCryptography.AesEncrypt(key, settings.IISHost.Password ?? string.Empty) },
            Database = settings.Database with { Auth = settings.Database.Auth with { Password = AesCryptography.AesEncrypt(key, settings.Database.Auth.Password ?? string.Empty) } }
        }).ToJson());
    }

    /// <summary>
    /// Load settings
    /// </summary>
    /// <param name="decryptPassword"></param>
    /// <returns></returns>
    public static Settings LoadSettings(string decryptPassword)
    {
        // Three sources are tried in order: the current cache with its passwords decrypted, then
        // the old cache read as stored, then defaults. A bad key, bad JSON or I/O error falls back
        // to a new Settings.
        Settings settings = null;

        try
        {
            if (File.Exists(SysConsts.AppConfigCacheFile))
            {
                var json = File.ReadAllText(SysConsts.AppConfigCacheFile);

                settings = json.FromJson();

                settings = settings with
                {
                    IISHost = settings.IISHost with
                    {
                        Password = AesCryptography.AesDecrypt(decryptPassword, settings.IISHost.Password)
                    },
                    Database = settings.Database with
                    {
                        Auth = settings.Database.Auth with
                        {
                            Password = AesCryptography.AesDecrypt(decryptPassword, settings.Database.Auth.Password)
                        }
                    }
                };
            }
            else if (File.Exists(SysConsts.AppOldConfigCacheFile))
            {
                // Passwords from the old cache file are used as stored, with no decryption.
                var json = File.ReadAllText(SysConsts.AppOldConfigCacheFile);

                settings = json.FromJson();
            }
            else
            {
                settings = new Settings();
            }
        }
        catch (Exception ex)
        {
            if (Logger?.IsEnabled(LogLevel.Error) == true)
            {
                Logger.LogError(ex, "Failed to load settings");
            }

            settings = new Settings();
        }

        return settings;
    }

    /// <summary>
    /// Static initializers run in textual order, and each path below depends on the ones above. For
    /// example, an assembly in C:\P\bin gives BinFolder C:\P\bin and InstallDir C:\P.
    /// </summary>
    public static readonly string BinFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

    public static readonly string InstallDir = Path.GetFullPath(Path.Combine(BinFolder, ".."));

    public static readonly string ServerDir = Path.GetFullPath(Path.Combine(InstallDir, SysConsts.ServerApiInstallationFolder));

    /// <summary>
    /// The .exe suffix is added only on Windows, which matches the native launcher name elsewhere.
    /// </summary>
    public static readonly string ServerPath = Path.Combine(ServerDir, SysConsts.ServerApiName + (OperatingSystem.IsWindows() ? ".exe" : ""));

    /// <summary>
    /// Always ends in .exe, because the mono fallback in GetIpcServiceProcess looks for this full
    /// path in a process command line.
    /// </summary>
    public static readonly string IpcServerPath = Path.Combine(InstallDir, SysConsts.IpcServerInstallationFolder, SysConsts.IpcServerName + ".exe");

    public static readonly string SettingsFile = Path.Combine(ServerDir, SysConsts.ProductionAppSettingsFile);

    // 用户文件夹归类配置文件路径（与 Server.Api 同级目录下的 appsettings.Userfolders.json）
    public static readonly string UserFoldersSettingsFile = Path.Combine(ServerDir, SysConsts.UserFoldersAppSettingsFile);

    /// <summary>
    /// The auto-start registry key name is the install directory path itself.
    /// </summary>
    public static readonly string AutoStartRegKey = InstallDir;

    /// <summary>
    /// Built from the public folder, not from InstallDir, so it does not move with the install.
    /// </summary>
    public static readonly string MdeDir = Path.Combine(SysConsts.PublicFolder, "MDE");

    /// <summary>
    /// Computed once when the class is first used. It falls back to "..." when the server
    /// executable is missing at that moment, and to the service's assembly beside it when the
    /// executable carries no version (the native launcher off Windows).
    /// </summary>
    public static readonly string Version = File.Exists(ServerPath) ? FileVersionInfo.GetVersionInfo(ServerPath).FileVersion is { Length: > 0 } fileVersion
        ? fileVersion : FileVersionInfo.GetVersionInfo(Path.Combine(ServerDir, SysConsts.ServerApiName + ".dll")).FileVersion : "...";

    /// <summary>
    /// Help documents live under the server's wwwroot, so they exist only once the server files are
    /// deployed.
    /// </summary>
    public static readonly string HowToUseIISPdfFile = Path.Combine(ServerDir, "wwwroot", "Docs", "How to use IIS.pdf");

    public static readonly string DocTreeFile = Path.Combine(ServerDir, "wwwroot", "Docs", SysConsts.DocFileName);
}
