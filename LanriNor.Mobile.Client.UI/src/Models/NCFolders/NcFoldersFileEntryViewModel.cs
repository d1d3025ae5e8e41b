/*
 * Wraps a FileEntry for an NC folder file list. ToViewModel copies every FileEntry value one to
 * one into the matching property and keeps the entry itself in Entity. The row can then show icon,
 * name, version, state, comment and modification data while still reaching the source entry.
 */
namespace LanriNor.Mobile.Client.UI.Models.NCFolders;

public class NcFoldersFileEntryViewModel {
    public string FileIcon { get; set; } = string.Empty;
    public string FileName { get; set; } = string.Empty;
    public string ToolListsName { get; set; } = string.Empty;
    public string NcFolderSubName { get; set; } = string.Empty;
    public string Downloadlink { get; set; } = string.Empty;
    public string Version { get; set; } = string.Empty;
    public string RCState { get; set; } = string.Empty;
    public string UserIdModified { get; set; } = string.Empty;
    public string Comment { get; set; } = string.Empty;
    public FileEntry? Entity { get; set; }
    public int Nr { get; set; }
    public int NcFolderSubNr { get; set; }
    public DateTime? DateModified { get; set; }
}
public static class NcFoldersFileEntryExtensions {
    /// <summary>
    /// Values pass through unchanged, with none of the empty-string substitution the folder and
    /// tool mappers apply. DateModified stays null when the entry has none.
    /// </summary>
    public static NcFoldersFileEntryViewModel ToViewModel(this FileEntry entry) =>
        new() {
            Entity = entry, Nr = entry.Nr, FileIcon = entry.FileIcon, FileName = entry.FileName,
            ToolListsName = entry.ToolListsName, NcFolderSubNr = entry.NcFolderSubNr,
            NcFolderSubName = entry.NcFolderSubName, Downloadlink = entry.Downloadlink,
            Version = entry.Version, RCState = entry.RCState, UserIdModified = entry.UserIdModified,
            DateModified = entry.DateModified, Comment = entry.Comment
        };
}
