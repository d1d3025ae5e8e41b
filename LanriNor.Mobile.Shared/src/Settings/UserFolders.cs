/*
 * Settings model for user folder paths, with ConfigurationSectionName giving the section name and
 * UserFoldersSettings wrapping one instance; every path defaults to an empty string.
 */
namespace LanriNor.Mobile.Shared.Settings
{
    public class UserFolders
    {
        public static readonly string ConfigurationSectionName = "UserFolders";
        /// <summary>
        /// This property is static, so one value serves the whole process and no instance of
        /// UserFolders carries its own copy.
        /// </summary>
        public static string FileServerDir   { get; set; } = string.Empty;
        public string UserReportsDir         { get; set; } = string.Empty;
        public string Part3DDir              { get; set; } = string.Empty;
        public string Tool3DDir              { get; set; } = string.Empty;
        public string Catalogs               { get; set; } = string.Empty;
        public string PresettingDir          { get; set; } = string.Empty;
        public string PresettingToolListDir  { get; set; } = string.Empty;
        public string SpecificLanriNorDir     { get; set; } = string.Empty;
    }
    public class UserFoldersSettings
    {
        public UserFolders UserFolders { get; set; } = new UserFolders();
    }
}
