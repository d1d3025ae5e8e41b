/*
 * Constants and once-computed values shared across the application: version numbers and product
 * name, route and API prefixes, cache query-string builders, notification timings, pipe names and
 * message words, settings and install file names, and install, public and log folders. The static
 * readonly fields are set once, in textual order, before first use, so each may read only consts
 * or static readonly fields declared above it. ProductName feeds DefaultInstallationFolder and
 * PublicFolder, and PublicFolder feeds the logo, report, sound and log paths. The cache helpers
 * all produce "name=value" fragments built from CacheKey or CacheDurationKey.
 */
using System;
using System.IO;
using System.Reflection;

namespace LanriNor.Mobile.Shared
{
    public static class SysConsts{
        public const string CompanyLogoFileName      = "external-logo.png";
        /// <summary>
        /// Derived from the version numbers below: MajorVersion 26 and MinorVersion 1 give "LanriNor
        /// WebApp 2026.1". Changing either also moves the install and public folders built from
        /// this name.
        /// </summary>
        public static readonly string ProductName = $"LanriNor WebApp 20{MajorVersion}.{MinorVersion}";
        public static readonly string AppVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
        public const int MajorVersion = 26;
        public const int MinorVersion = 1;
        /// <summary>
        /// Appended to ProductName to form the install folder name, for example "LanriNor WebApp
        /// 2026.1.003".
        /// </summary>
        public const string IterateVersion = "003";        
        public const string RMPProduct                   = "LanriNor WebApp";
        public const string RMPClientRouteSegment        = "client";
        public const string RMPServerRouteSegment        = "light";
        public const string RMPDocsRouteSegment          = "light/docs";
        /// <summary>
        /// Same file name as CompanyLogoFileName and as the literal inside ExternalLogoFile, so all
        /// three must change together.
        /// </summary>
        public const string ExternalLogoFileName         = "external-logo.png";
        public const string SoundFileNamesKey            = "soundFiles";
        public const string CacheKey                     = "cacheKey";
        public const string CacheDurationKey             = "cacheDurationInSec";
        /// <summary>
        /// Measured in seconds, matching cacheDurationInSec: 2592000 / 86400 = 30 days.
        /// </summary>
        public const int DefaultCacheDuration            = 2592000;
        public const string DocFileName                  = "tree.json";
        public const int DefaultMemoryCacheDuration      = 5;
        public const int MaxPageSize                     = 10000;
        /// <summary>
        /// Errors stay visible for 30 s, ten times the 3 s given to warnings and info.
        /// </summary>
        public const int NotificatonErrorVisibleTimeInMs = 30000;
        public const int NotificatonWarnVisibleTimeInMs  = 3000;
        public const int NotificatonInfoVisibleTimeInMs  = 3000;
        /// <summary>
        /// Together these form the standard HTTP header "Authorization: Bearer &lt;token&gt;".
        /// </summary>
        public const string Security_Authorization       = "Authorization";
        public const string Security_Bearer              = "Bearer";
        /// <summary>
        /// Both prefixes end with a slash, so a route segment can be appended directly.
        /// </summary>
        public const string API_V1_PREFIX                = "api/wt/v1/";
        public const string API_V2_PREFIX                = "api/wt/v2/";
        public const string LocalStorageKeySelectedSite  = "SelectedSite";
        public const string UserReportPrefix             = "UserReport";
        public const string SystemReportPrefix           = "SystemReport";
        public const string AdminRole                    = "admins";
        public const string UserRole                     = "users";
        public const string AdminUser                    = "Admin";

        /// <summary>
        /// Ticks count 100-nanosecond steps, so any change in the timestamp yields a different
        /// "cacheKey=&lt;ticks&gt;" fragment.
        /// </summary>
        public static readonly Func<DateTime, string> CacheByDate = (x) => $"{CacheKey}={x.Ticks}";
        /// <summary>
        /// A missing date gives an empty string, so callers can append the result unconditionally.
        /// </summary>
        public static readonly Func<DateTime?, string> CacheByOptionDate = (x) => !x.HasValue ? string.Empty : CacheByDate(x.Value);
        /// <summary>
        /// CacheDuration(DefaultCacheDuration) gives "cacheDurationInSec=2592000".
        /// </summary>
        public static readonly Func<int, string> CacheDuration = (seconds) => $"{CacheDurationKey}={seconds}";
        /// <summary>
        /// Reads AppVersion, which is declared earlier and is therefore already set.
        /// </summary>
        public static readonly string CacheByAppVersion = $"{CacheKey}={AppVersion}";

        #region InstallationsFolderRelated
        /// <summary>
        /// Combines Program Files (x86), LanriNor, ProductName and IterateVersion, for example
        /// ...\LanriNor\LanriNor WebApp 2026.1.003.
        /// </summary>
        public static readonly string DefaultInstallationFolder = Path.Combine(Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFilesX86), "LanriNor", $"{ProductName}.{IterateVersion}");
        /// <summary>
        /// The trailing separator stops a sibling folder whose name merely starts the same way,
        /// such as one ending in 003-old, from counting as the default installation.
        /// </summary>
        public static readonly bool   IsDefaultInstallation     = Assembly.GetExecutingAssembly().Location.StartsWith(DefaultInstallationFolder + Path.DirectorySeparatorChar);

        /// <summary>
        /// Shared documents are used so that logs, sounds and reports sit in one place for every
        /// user and service account.
        /// </summary>
        // Where the platform has no public documents folder (Linux), the temp folder stands in.
        public static readonly string PublicFolder      = Path.Combine(Environment.GetFolderPath(System.Environment.SpecialFolder.CommonDocuments) is { Length: > 0 } documents ? documents : Path.GetTempPath(), ProductName);
        public static readonly string ExternalLogoFile  = Path.Combine(PublicFolder, "external-logo.png");
        public static readonly string TempReportFolder  = Path.Combine(PublicFolder, "temp-reports");
        public static readonly string SoundsFolder      = Path.Combine(PublicFolder, "Sounds");
        public static readonly string LogFolder         = Path.Combine(PublicFolder, "logs-webapp");
        /// <summary>
        /// One log file each for the starter, the API server and the IPC server, all in LogFolder
        /// under PublicFolder.
        /// </summary>
        public static readonly string StarterLogFile    = Path.Combine(LogFolder, "server.starter.log");
        public static readonly string ServerLogFile     = Path.Combine(LogFolder, "server.api.log");
        public static readonly string IpcLogFile        = Path.Combine(LogFolder, "server.lanrinor_ipc.log");
        #endregion InstallationsFolderRelated

        #region CommunicationRelated
        /// <summary>
        /// The API pipe name has the same value as ServerApiName further down.
        /// </summary>
        public const string CommunicationStarterPipelineName   = "LanriNor.Mobile.Service.Starter";
        public const string CommunicationApiPipelineName       = "LanriNor.Mobile.Service.API";
        public const string CommunitationMessage_Starting      = "STARTING";
        public const string CommunitationMessage_Started       = "STARTED";
        public const string CommunitationMessage_Stopping      = "STOPPING";
        public const string CommunitationMessage_Error         = "ERROR";
        public const string CommunitationMessage_Stop          = "STOP";
        public const string CommunitationMessage_Ping          = "PING";
        /// <summary>
        /// The longest message word, STOPPING, has eight characters.
        /// </summary>
        public const int    CommunicationBufferSize            = 32;
        #endregion CommunicationRelated

        #region HealthCheckRelated
        /// <summary>
        /// Written without a leading slash, like the route segments above.
        /// </summary>
        public const string HealthCheck_Path                            = "healthz";
        #endregion HealthCheckRelated

        #region AppSettingsRelated
        /// <summary>
        /// The production settings file is an .ini file, while both user-folder files are JSON.
        /// </summary>
        public const string ProductionAppSettingsFile     = "appsettings.Production.ini";
        public const string UserFoldersAppSettingsFile    = "appsettings.Userfolders.json";
        public const string UserFoldersCustomAppSettingsFile = "appsettings.CustomUserfolders.json";
        #endregion AppSettingsRelated

        #region InstallationFoldersRelated
        public const string ServerApiName                        = "LanriNor.Mobile.Service.API";
        public const string IpcServerName                        = "LanriNor.Mobile.Service.Ipc.Server";
        public const string ServerApiInstallationFolder          = "Server.Api";
        public const string ServerStarterInstallationFolder      = "Server.Starter";
        public const string IpcServerInstallationFolder          = "Server.LanriNorIpcServer";
        public const string AppConfigCacheFile                   = "StarterConfigV4.cache";
        public const string AppOldConfigCacheFile                = "StarterConfigV3.cache";
        #endregion InstallationFoldersRelated

        #region DataRelated
        public const string DataManipulationData = "lanrinor-db-2024";
        #endregion DataRelated

        #region LanriNorMobileCertificateRelated
        public const string LanriNorMobileCertificateName = "LanriNor Mobile";
        #endregion LanriNorMobileCertificateRelated

        public const string JwtPrefix = "WTM_JWT_";
        public const int   Dummy_ToolNr = -100;
        public const string Localhost   = "localhost";

        public const string SmartBookerUserConfigKey = "smartbooker-user-config";
    }
}
