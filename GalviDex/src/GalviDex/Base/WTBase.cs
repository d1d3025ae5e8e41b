/*
 * Holds small shared services: an application exception type, the program and per-user data
 * folders, a registry probe that picks between two registry roots, an attribute naming a program's
 * language set, and launchers that start sibling executables. Each launcher stores an executable
 * path and builds a command line. The base Launch decides whether to run through mono and whether
 * to block until the child exits.
 */
using System;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;

namespace GalviDex.Base
{
    public class WTException : Exception
    {
        public WTException(string message) : base(message) { }
        public WTException(string message, Exception innerException) : base(message, innerException) { }
    }

    public static class WTIO
    {
        public static string WTApplicationRootDirectory
        {
            // The folder the runtime loaded the program from, not the current working directory.
            get { return AppDomain.CurrentDomain.BaseDirectory; }
        }

        public static string WTApplicationDataDirectory
        {
            get
            {
                string dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "LanriNor");
                // CreateDirectory does nothing when the folder exists, so every read returns an
                // existing folder, at the cost of a file-system call.
                Directory.CreateDirectory(dir);
                return dir;
            }
        }
    }

    public static class WTDataExchange
    {
        public static bool GalviDexRegistryRootExists
        {
            get
            {
                // OpenSubKey returns null for a missing key; the using block closes the key when
                // it exists.
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey("Software\\LanriNor\\LanriNor"))
                    return key != null;
            }
        }

        public static string LanriNorRegistryRootBackcompat
        {
            get
            {
                // Returns a full path with the hive name first, the form Registry.GetValue and
                // SetValue take; the second root is used whenever the first key is absent.
                return GalviDexRegistryRootExists
                    ? "HKEY_CURRENT_USER\\Software\\LanriNor\\LanriNor"
                    : "HKEY_CURRENT_USER\\Software\\Datos\\LanriNor";
            }
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class WTLanguageInfoAttribute : Attribute
    {
        public readonly string Application;

        public WTLanguageInfoAttribute(string application)
        {
            Application = application;
        }
    }

    /// <summary>
    /// Starts another LanriNor program; .exe files run through mono when not on Windows.
    /// </summary>
    public class WTAppLauncher
    {
        protected readonly string ExePath;

        public WTAppLauncher(string exePath)
        {
            ExePath = exePath;
        }

        protected Process Launch(string arguments, bool wait)
        {
            // On Unix an .exe is run as an argument of mono: '/opt/app/Tool.exe' with '/x' becomes
            // mono "/opt/app/Tool.exe" /x. The path is quoted so spaces survive, but the arguments
            // are passed as given.
            bool viaMono = Environment.OSVersion.Platform == PlatformID.Unix && ExePath.EndsWith(".exe", StringComparison.OrdinalIgnoreCase);
            Process p = Process.Start(viaMono ? "mono" : ExePath, viaMono ? "\"" + ExePath + "\" " + arguments : arguments);
            // With wait the calling thread blocks until the child exits.
            if (wait) p.WaitForExit();
            return p;
        }
    }

    public class WTExpertAppLauncher : WTAppLauncher
    {
        public WTExpertAppLauncher(string exePath, string appName) : base(exePath) { }

        public void LaunchWTApp(string arguments, string userName, string password)
        {
            Launch(arguments, false);
        }
    }

    public class WTReportingAppLauncher : WTAppLauncher
    {
        public WTReportingAppLauncher(string exePath) : base(exePath) { }

        public void LaunchWTApp(string arguments, string userName)
        {
            // Appends the user switch with the name in quotes: '/a' and 'u1' give /a /user:"u1".
            Launch(arguments + " /user:\"" + userName + "\"", false);
        }
    }

    /// <summary>
    /// The DB manager (WT-DBManager.exe beside this program) run with a command such as "relink".
    /// </summary>
    public class WTDBManagerAppLauncher : WTAppLauncher
    {
        private readonly string Command;
        private readonly bool ShowWindow;

        public WTDBManagerAppLauncher(string command, bool showWindow)
            : base(Path.Combine(WTIO.WTApplicationRootDirectory, "WT-DBManager.exe"))
        {
            Command = command;
            ShowWindow = showWindow;
        }

        public void LaunchApp(string arguments, bool wait)
        {
            // Example: command 'relink', arguments 'x' and no window give /relink x
            // /nodisplay:true.
            Launch("/" + Command + " " + arguments + (ShowWindow ? "" : " /nodisplay:true"), wait);
        }
    }
}
