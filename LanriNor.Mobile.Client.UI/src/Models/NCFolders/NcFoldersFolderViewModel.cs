/*
 * Builds an NC folder row from an Ncfolder. It keeps the entity in Entity and copies its number,
 * name and three descriptions.
 */
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Client.UI.Models.NCFolders;

public class NcFoldersFolderViewModel {
    public string Name { get; set; } = string.Empty;
    public string Descript1 { get; set; } = string.Empty;
    public string Descript2 { get; set; } = string.Empty;
    public string Descript3 { get; set; } = string.Empty;
    public string ImageUrl { get; set; } = string.Empty;
    public Ncfolder? Entity { get; set; }
    public int Nr { get; set; }
}
public static class NcFoldersFolderExtensions {
    /// <summary>
    /// Null name and descriptions become empty strings. ImageUrl is not set here and keeps its
    /// empty default.
    /// </summary>
    public static NcFoldersFolderViewModel ToViewModel(this Ncfolder folder) =>
        new() {
            Entity = folder, Nr = folder.Nr, Name = folder.Name ?? string.Empty,
            Descript1 = folder.Descript1 ?? string.Empty, Descript2 = folder.Descript2 ?? string.Empty,
            Descript3 = folder.Descript3 ?? string.Empty
        };
}
