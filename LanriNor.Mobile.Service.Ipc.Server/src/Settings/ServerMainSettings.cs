namespace LanriNor.Mobile.Service.Ipc.Server.Settings
{
    public class ServerMainSettings
    {
        public static readonly string ConfigurationSectionName = "ServerMainSettings";

        /// <summary>
        /// True: the legacy LanriNor installation named in the registry (WTInstallDir) is used;
        /// false: the folder of this program.
        /// </summary>
        public bool UseActiveLanriNor { get; set; }

        public string UserReportsDir { get; set; } = string.Empty;

        /// <summary>
        /// Milliseconds.
        /// </summary>
        public int ReportGeneratingTimeout { get; set; } = 60000;
    }
}
