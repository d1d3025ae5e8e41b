/*
 * Starts the API and IPC server programs as child processes and kills process trees, reporting
 * each step to logEvents and, when set, to the static Logger.
 */
using System.Diagnostics;
using LanriNor.Mobile.Client.Starter.Application.Events;
using ILogger = Microsoft.Extensions.Logging.ILogger;

namespace LanriNor.Mobile.Client.Starter.Utils;

internal static class SelfHostUtils
{
    public static ILogger? Logger { get; set; }

    public static Process StartApiServer(ILogEvents logEvents) => Start(ServerUtils.ServerPath, logEvents);

    public static Process StartIpcServer(ILogEvents logEvents) => Start(ServerUtils.IpcServerPath, logEvents);

    /// <summary>
    /// Starts the program in its own folder; a .NET Framework exe runs under mono outside Windows.
    /// </summary>
    private static Process Start(string path, ILogEvents logEvents)
    {
        // Runs the file directly on Windows or when it is not an .exe; otherwise it runs under
        // mono, so "Server.exe" on Linux becomes "mono Server.exe".
        var startInfo = OperatingSystem.IsWindows() || !path.EndsWith(".exe", StringComparison.OrdinalIgnoreCase)
            ? new ProcessStartInfo(path)
            : new ProcessStartInfo("mono", [path]);
        // The working directory is the program's own folder, so paths relative to it resolve
        // there.
        startInfo.WorkingDirectory = Path.GetDirectoryName(path);
        startInfo.UseShellExecute = false;

        logEvents.Publish($"[SYS] Starting {path}");
        Logger?.LogInformation("Starting {Path}", path);
        return Process.Start(startInfo)!;
    }

    public static void Kill(Process? process, ILogEvents logEvents)
    {
        if (process is null)
        {
            return;
        }

        try
        {
            // Kills child processes too and waits up to 5 seconds; any exception is logged and
            // published, not thrown.
            process.Kill(entireProcessTree: true);
            process.WaitForExit(5000);
            logEvents.Publish($"[SYS] Process {process.Id} killed");
        }
        catch (Exception ex)
        {
            Logger?.LogError(ex, "Kill process failed");
            logEvents.Publish($"[SYS] Failed to kill process: {ex.Message}");
        }
    }
}
