using System;
using System.IO;
using Microsoft.Win32;
using GalviDex.Base;
using LanriNor.Mobile.Service.Ipc.Server.Settings;

namespace LanriNor.Mobile.Service.Ipc.Server.Utils
{
    public static class DirectoryUtil
    {
        public static string CurrentBin(ServerMainSettings settings) => AppDomain.CurrentDomain.BaseDirectory;

        private static string LanriNorDir(ServerMainSettings settings) =>
            settings.UseActiveLanriNor
                ? Registry.GetValue(WTDataExchange.LanriNorRegistryRootBackcompat, "WTInstallDir", "").ToString()
                : CurrentBin(settings);

        /// <summary>
        /// The stand-in keeps the Translations table in the shared database.
        /// </summary>
        public static string GetWTLangPath(ServerMainSettings settings) => WTDataProvider.DefaultDBPath;

        public static string GetSystemReportsDirectory(ServerMainSettings settings) => Path.Combine(LanriNorDir(settings), "Reports");

        public static string ReportExePath(ServerMainSettings settings) => Path.Combine(LanriNorDir(settings), "WT-Reporting.exe");

        /// <summary>
        /// The configured folder wins; the database is asked only when none is configured.
        /// </summary>
        public static string GetUserReportsDirectory(ServerMainSettings settings, Func<string> getUserReportDirFromWTDb) =>
            string.IsNullOrWhiteSpace(settings.UserReportsDir) ? getUserReportDirFromWTDb() : settings.UserReportsDir;
    }
}
