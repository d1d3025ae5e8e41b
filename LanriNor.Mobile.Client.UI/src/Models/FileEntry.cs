/*
 * Holds the data for one listed file: its number, names, version, state, modification data and
 * comment, plus optional downloaded bytes and the ContentViewerType used to show them.
 */
using LanriNor.Mobile.Client.UI.Pages.CNC.NCFolders;

namespace LanriNor.Mobile.Client.UI.Models;

    public class FileEntry
    {
        public int Nr { get; set; }
        public int NcFolderSubNr { get; set; }
        public string FileIcon { get; set; } = string.Empty;
        public string FileName { get; set; } = string.Empty;
        public string ToolListsName { get; set; } = string.Empty;
        public string NcFolderSubName { get; set; } = string.Empty;
        public string Downloadlink { get; set; } = string.Empty;
        public string Version { get; set; } = string.Empty;
        public string RCState { get; set; } = string.Empty;
        public DateTime? DateModified { get; set; }
        public string UserIdModified { get; set; } = string.Empty;
        public string Comment { get; set; } = string.Empty;
        public byte[] FileContent { get; set; } = [];
        /// <summary>
        /// FileContent starts as an empty array, so it alone can't tell unfetched content from an
        /// empty file; this flag records whether the content was acquired.
        /// </summary>
        public bool IsFileContentAcquired { get; set; } = false;
        public ContentViewerType ContentViewerType { get; set; }
    }
