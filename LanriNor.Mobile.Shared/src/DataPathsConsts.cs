/*
 * Holds two kinds of names for data locations. The DP_NAME_ entries are short keys for configured
 * data paths, and the PATH_CHUNK_ entries are relative folder segments.
 */
namespace LanriNor.Mobile.Shared
{
    public static class DataPathsConsts
    {

        public const string DP_NAME_PRESETTING_DATA_EXCHANGE      = "PresettDataExcg";
        public const string DP_NAME_MEASURED_FILES_IMPORT_FOLDER  = "MeasuredFlsImport";
        public const string DP_NAME_MEASURED_FILES_EXPORT_FOLDER  = "MeasuredFlsExport";
        public const string DP_NAME_MEASURED_STORAGE_FOLDER       = "MeasuredStorage";
        public const string DP_NAME_FAILED_FOLDER                 = "FailedStorage";
        public const string DP_NAME_FILE_SERVER_PATH              = "FileServerPath";
        public const string DP_NAME_DEF_USER_REPORTS              = "DefUserReports";
        public const string DP_NAME_PRESETDEFS                    = "PresetDefs";
        public const string PATH_CHUNK_FOR_PRESETDEFS             = "Presetting";
        public const string PATH_CHUNK_FOR_USER_REPORTS           = "UserReports";
        public const string PATH_CHUNK_FOR_CATALOGS               = "Catalogs";
        /// <summary>
        /// Unlike the other chunks, this one spans two levels: PATH_CHUNK_FOR_PRESETDEFS, then
        /// ToolList, joined by a backslash written into the string.
        /// </summary>
        public const string PATH_CHUNK_FOR_TOOLLIST               = "Presetting\\ToolList";
    }
}
