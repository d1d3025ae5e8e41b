/*
 * Lists report template files (.mrt) from the user and system report directories and generates a
 * report by running an external reporting executable that exports it to a temporary file.
 * GenerateReport first resolves the chosen template to a file that must lie inside its base
 * directory. It then saves the current SiteNr registry value, writes the run settings and fills
 * the ID list for the user. After launching the reporting app it polls until the export file can
 * be read or a timeout passes. A finally block clears the ID list and writes the saved SiteNr
 * back, and success is judged only by whether the export file exists and is non-empty.
 */
using Microsoft.Extensions.Logging;
using Microsoft.Win32;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

using LanriNor.Mobile.Service.Ipc.Interfaces;
using LanriNor.Mobile.Service.Ipc.Server.Settings;
using LanriNor.Mobile.Service.Ipc.Server.Utils;
using LanriNor.Mobile.Shared;
using LanriNor.Mobile.Shared.Exceptions;
using LanriNor.Mobile.Shared.Extensions;


using GalviDex.Base;
using GalviDex.Platform.WTEntities;

namespace LanriNor.Mobile.Service.Ipc.Server.Services
{
    public static class ReportUtil
    {
        /// <summary>
        /// Process names passed to KillAllReportProcesses; every running process with either name
        /// is killed, not only the one this class launched.
        /// </summary>
        private const string PROCESS_NAME_WT_REPORTING = "WT-Reporting";
        private const string PROCESS_NAME_WT_REPORTING_MODULE = "ReportingModule";

        /// <summary>
        /// Returns user templates first, each as "UserReport:" plus a path starting at the category
        /// folder, followed by system templates as "SystemReport:" plus such a path; a missing
        /// directory adds nothing.
        /// </summary>
        public static string[] GetReportTemplates(ServerMainSettings serverMainSettings, Microsoft.Extensions.Logging.ILogger logger, string reportCategory, Func<string> getUserReportDirFromWTDb)
        {
            // Walks recursively, adding files from subdirectories before the directory's own
            // files; the extension test is case-insensitive because it lowercases the extension
            // first.
            List<string> getFiles(string dir)
            {
                List<string> result = new List<string>();
                foreach (var directoryName in Directory.GetDirectories(dir))
                {
                    result.AddRange(getFiles(directoryName));
                }
                result.AddRange(Directory.GetFiles(dir).Where(f => Path.GetExtension(f).ToLower() == ".mrt"));
                return result;
            }

            List<string> getTemplateName(string dir)
            {
                // Keeps the category folder name in each result: for dir "C:\R\Sales" (length 10)
                // and category "Sales" (length 5), index is 5, so "C:\R\Sales\a.mrt" becomes
                // "Sales\a.mrt".
                int index = dir.Length - reportCategory.Length;
                return getFiles(dir).Select(x => x.Substring(index)).ToList();
            }
            List<string> templates = new List<string>();
            string userReportsDir = Path.Combine(DirectoryUtil.GetUserReportsDirectory(serverMainSettings, getUserReportDirFromWTDb), reportCategory);
            if (logger.IsEnabled(Microsoft.Extensions.Logging.LogLevel.Information))
            {
                logger.LogInformation("Get user report templates from {Path}", userReportsDir);
            }

            if (!string.IsNullOrEmpty(userReportsDir) && Directory.Exists(userReportsDir))
            {
                templates.AddRange(getTemplateName(userReportsDir).Select(x => $"UserReport:{x}"));
            }

            string systemReportsDir = Path.Combine(DirectoryUtil.GetSystemReportsDirectory(serverMainSettings), reportCategory);
            if (logger.IsEnabled(Microsoft.Extensions.Logging.LogLevel.Information))
            {
                logger.LogInformation("Get system report templates from {Path}", systemReportsDir);
            }

            if (Directory.Exists(systemReportsDir))
            {
                templates.AddRange(getTemplateName(systemReportsDir).Select(x => $"SystemReport:{x}"));
            }

            return templates.ToArray();
        }

        /// <summary>
        /// Returns the path of the exported file. Exceptions from launching or waiting are only
        /// logged, and the final file check turns a failed or timed-out run into a
        /// LanriNorMobileException.
        /// </summary>
        public static string GenerateReport(GenerateReportTask task)
        {
            var logger = task.Logger;
            var siteNr = task.SiteNr;
            var reportTemplate = task.ReportTemplate;
            var userId = task.UserId;
            var userName = task.UserName;
            var fileExtension = task.FileExtension;
            var location = task.Location;
            LogReportStart(logger, siteNr, reportTemplate, userId, userName, fileExtension, location);
            // Read before ApplyRunSettings changes the site, so the finally block can write the
            // earlier value back.
            var backup = BackupSiteNrFromRegistry();
            var wasSet = backup.wasSet;
            var previousSiteNr = backup.siteNr;
            var exportPath = CreateExportPath(fileExtension);

            // Resolved before any settings or database rows are changed, so a missing or
            // out-of-bounds template throws before there is anything to restore.
            var reportFile = ResolveReportTemplateFile(
                task.ServerMainSettings,
                task.GetUserReportDirFromWTDb,
                reportTemplate
            );


            ApplyRunSettings(siteNr, userName, task.Guid);

            var wtdidlist = CreateAndInsertWtdidList(task.WTDataProvider, userId, task.Ids);
            string prm = BuildReportCommandLine(reportFile, exportPath, location);
            if (logger.IsEnabled(Microsoft.Extensions.Logging.LogLevel.Information))
            {
                logger.LogInformation(prm);
            }

            try
            {
                if (logger.IsEnabled(Microsoft.Extensions.Logging.LogLevel.Information))
                {
                    logger.LogInformation("Generating report by {ReportExePath}", DirectoryUtil.ReportExePath(task.ServerMainSettings));
                }

                new WTReportingAppLauncher(DirectoryUtil.ReportExePath(task.ServerMainSettings)).LaunchWTApp(prm, userName);


                WaitForReportExport(logger, exportPath, task.ServerMainSettings.ReportGeneratingTimeout);
            }
            catch (Exception ex)
            {
                if (logger.IsEnabled(Microsoft.Extensions.Logging.LogLevel.Error))
                {
                    logger.LogError(ex, "An unexpected error occured during report generation");
                }
            }
            finally
            {
                // Runs whether the launch succeeded, failed or timed out, so the inserted IDs and
                // the changed SiteNr do not outlive this call.
                wtdidlist.DBDeleteAll();
                RestoreSiteNrInRegistry(wasSet, previousSiteNr);
            }

            if (!File.Exists(exportPath) || new FileInfo(exportPath).Length == 0)
            {
                throw new LanriNorMobileException("Generating the report failed");
            }

            if (logger.IsEnabled(Microsoft.Extensions.Logging.LogLevel.Information))
            {
                logger.LogInformation("Generating the report was a success");
            }

            return exportPath;
        }

        private static void LogReportStart(Microsoft.Extensions.Logging.ILogger logger, int siteNr, string reportTemplate, int userId, string userName, string fileExtension, string location)
        {
            if (logger.IsEnabled(Microsoft.Extensions.Logging.LogLevel.Information))
            {
                logger.LogInformation("Start generating report siteNr: {SiteNr}, template {ReportTemplate}, userId: {UserId}, userName: {UserName}, extension: {FileExtension}, location: {Location}",
                    siteNr, reportTemplate, userId, userName, fileExtension, location);
            }
        }

        /// <summary>
        /// wasSet is false when the key is missing or the value is not an integer. If the key
        /// exists but SiteNr does not, the -1 default parses, so wasSet is true and -1 is later
        /// written back.
        /// </summary>
        private static (bool wasSet, int siteNr) BackupSiteNrFromRegistry()
        {
            int siteNr;
            bool wasSet = int.TryParse(Registry.CurrentUser.OpenSubKey("Software\\LanriNor\\LanriNor\\Settings", false)?.GetValue("SiteNr", -1)?.ToString(), out siteNr);
            return (wasSet, siteNr);
        }

        /// <summary>
        /// Writes the value as a string, matching how it is read; if the key cannot be opened for
        /// writing, nothing is written.
        /// </summary>
        private static void RestoreSiteNrInRegistry(bool wasSet, int previousSiteNr)
        {
            if (!wasSet) { return; }
            Registry.CurrentUser.OpenSubKey("Software\\LanriNor\\LanriNor\\Settings", true)?.SetValue("SiteNr", previousSiteNr, RegistryValueKind.String);
        }

        /// <summary>
        /// The file name is a new GUID plus the given extension, so concurrent runs never share an
        /// export path; fileExtension is expected without a leading dot.
        /// </summary>
        private static string CreateExportPath(string fileExtension)
        {
            string tempFolder = SysConsts.TempReportFolder;
            if (!Directory.Exists(tempFolder))
            {
                Directory.CreateDirectory(tempFolder);
            }
            return Path.Combine(tempFolder, $"{Guid.NewGuid()}.{fileExtension}");
        }

        /// <summary>
        /// Uses the text before the first colon as the report type and the text after it up to any
        /// next colon as the relative path, converting backslashes to the platform separator. Any
        /// type other than UserReportPrefix is looked up in the system directory.
        /// </summary>
        private static string ResolveReportTemplateFile(
            ServerMainSettings serverMainSettings,
            Func<string> getUserReportDirFromWTDb,
            string reportTemplate)
        {


            var parts = reportTemplate.Split(':');
            var reportType = parts[0];
            var reportTemplateMrt = parts[1].Replace('\\', Path.DirectorySeparatorChar);

            var reportFile = reportType == ReportTemplate.UserReportPrefix
                ? CombineWithinDirectory(DirectoryUtil.GetUserReportsDirectory(serverMainSettings, getUserReportDirFromWTDb), reportTemplateMrt)
                : CombineWithinDirectory(DirectoryUtil.GetSystemReportsDirectory(serverMainSettings), reportTemplateMrt);

            if (!File.Exists(reportFile))
            {
                throw new LanriNorMobileException("Report template file does not exist: " + reportFile);
            }

            return reportFile;
        }

        /// <summary>
        /// Both paths are made absolute, which resolves "..", and the base gets a trailing
        /// separator before the prefix test. That way base "C:\Reports" rejects "..\x.mrt" and also
        /// a sibling such as "C:\Reports2\x.mrt". The comparison ignores case.
        /// </summary>
        private static string CombineWithinDirectory(string baseDir, string relativePath)
        {
            string fullBase = Path.GetFullPath(baseDir);
            string fullPath = Path.GetFullPath(Path.Combine(fullBase, relativePath));
            string prefix = fullBase.EndsWith(Path.DirectorySeparatorChar.ToString()) ? fullBase : fullBase + Path.DirectorySeparatorChar;
            if (!fullPath.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
            {
                throw new LanriNorMobileException("Report template file is outside the reports directory: " + relativePath);
            }
            return fullPath;
        }

        /// <summary>
        /// Sets shared singleton settings read by the reporting run. LocalSettings is persisted
        /// with WriteToXml, while TempSettings is only changed in memory here. The task's GUID is
        /// used if present, otherwise a fresh one.
        /// </summary>
        private static void ApplyRunSettings(int siteNr, string userName, Guid? guid)
        {
            LocalSettings localSettings = LocalSettings.GetInstance();
            localSettings.SiteNr = siteNr;
            localSettings.WriteToXml();

            TempSettings tempSettings = TempSettings.GetInstance();
            tempSettings.UserName = userName;
            tempSettings.WTGUID = guid?.ToString() ?? Guid.NewGuid().ToString();
        }

        /// <summary>
        /// One entity object is reused: its ID is changed before each insert, and it is returned so
        /// the caller can call DBDeleteAll on it after the run. Existing entries are deleted first,
        /// and Distinct prevents duplicate IDs from being inserted twice.
        /// </summary>
        private static WTDIDListEntry CreateAndInsertWtdidList(GalviDex.Base.WTDataProvider wtDp, int userId, long[] ids)
        {
            var wtdidlist = new WTDIDListEntry(wtDp);
            wtdidlist.AppUserId = userId;
            wtdidlist.DBDeleteAll();

            foreach (var id in ids.Distinct())
            {
                wtdidlist.ID = id;
                wtdidlist.DBInsert();
            }

            return wtdidlist;
        }

        private static string BuildReportCommandLine(string reportFile, string exportPath, string location)
        {
            // Double quotes are removed from location so it cannot end its own quoted argument;
            // reportFile and exportPath are inserted unchanged.
            string safeLocation = location?.Replace("\"", string.Empty);
            return $" /id:IDList /location:\"{safeLocation}\" /direct:\"{reportFile}\" /nodisplay:true /export:\"{exportPath}\" /batch:true";
        }

        /// <summary>
        /// Polls every 500 ms, with i counting sleeps and timeout taken in milliseconds. With
        /// timeout 60000 the check first passes at i = 121 (60500 &gt; 60000), after about 61 s of
        /// sleeping. A timeout only kills the processes and returns; it does not throw.
        /// </summary>
        private static void WaitForReportExport(Microsoft.Extensions.Logging.ILogger logger, string exportPath, int timeout)
        {
            if (logger.IsEnabled(Microsoft.Extensions.Logging.LogLevel.Information))
            {
                logger.LogInformation("Begin generate report");
            }

            int i = 0;
            bool generating = true;

            while (generating)
            {
                if (logger.IsEnabled(Microsoft.Extensions.Logging.LogLevel.Information))
                {
                    // Integer division, so the logged seconds are rounded down, e.g. i = 3 logs 1.
                    logger.LogInformation("Waiting for report generator, elapsed time: {Time} second(s)", (i * 500) / 1000);
                }

                if (TryFinalizeExport(exportPath, logger))
                {
                    break;
                }

                Thread.Sleep(500);

                if (i * 500 > timeout)
                {
                    if (logger.IsEnabled(Microsoft.Extensions.Logging.LogLevel.Error))
                    {
                        logger.LogError("Generating the report timed out");
                    }
                    KillAllReportProcesses(logger);
                    generating = false;
                }

                i++;
            }
        }

        /// <summary>
        /// Returns true only when the file exists, is non-empty and can be opened for reading. If
        /// opening throws, for example while the writer still holds the file, it returns false so
        /// the loop keeps waiting.
        /// </summary>
        private static bool TryFinalizeExport(string exportPath, Microsoft.Extensions.Logging.ILogger logger)
        {
            if (!File.Exists(exportPath))
            {
                return false;
            }

            if (new FileInfo(exportPath).Length == 0)
            {
                return false;
            }

            try
            {
                using (File.OpenRead(exportPath))
                {
                    // The reporting processes are killed while the file is still open, once the
                    // export is readable.
                    KillAllReportProcesses(logger);
                    return true;
                }
            }
            catch (Exception) { }

            return false;
        }

        private static void KillAllReportProcesses(Microsoft.Extensions.Logging.ILogger logger)
        {
            KillReportProcess(logger, PROCESS_NAME_WT_REPORTING);
            KillReportProcess(logger, PROCESS_NAME_WT_REPORTING_MODULE);
        }

        /// <summary>
        /// Kills each matching process separately; a failure is logged and the loop moves on to the
        /// next process.
        /// </summary>
        private static void KillReportProcess(Microsoft.Extensions.Logging.ILogger logger, string processName)
        {
            foreach (var process in System.Diagnostics.Process.GetProcessesByName(processName))
            {
                try
                {
                    process.Kill();
                }
                catch (Exception ex)
                {
                    if (logger.IsEnabled(Microsoft.Extensions.Logging.LogLevel.Error))
                    {
                        logger.LogError(ex, "Killing the report process failed");
                    }
                }
            }
        }
    }
}
