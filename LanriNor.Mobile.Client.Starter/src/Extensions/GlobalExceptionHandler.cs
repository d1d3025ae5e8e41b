using System;
using Serilog;

namespace LanriNor.Mobile.Client.Starter.Extensions;

/// <summary>
/// Registers a handler that writes any unhandled .NET exception to the log file
/// before the process tears down.
/// </summary>
public static class GlobalExceptionHandler
{
    public static void Subscribe()
    {
        AppDomain.CurrentDomain.UnhandledException += (_, e) =>
        {
            // Wording changes with IsTerminating, so the log states whether the process is about
            // to exit.
            var message = $"Unhandled exception occurred which will {(e.IsTerminating ? "" : "not ")}terminate the process.";

            if (e.ExceptionObject is Exception exception)
            {
                Log.Fatal(exception, message);
            }
            else
            {
                // Non-Exception throw (pinvoke, runtime host faults, etc.) — still
                // worth capturing so we have *something* to grep for.
                Log.Fatal(
                    e.ExceptionObject?.ToString() ?? "Unspecified error",
                    message);
            }

            // Flushing here matters because a terminating process may exit before buffered sinks
            // write the fatal entry.
            Log.CloseAndFlush();
        };
    }
}
