/*
 * Mirrors the UserFolders settings object as a form model whose folder paths may be null, and
 * converts in both directions.
 */
using LanriNor.Mobile.Shared.Settings;

namespace LanriNor.Mobile.Client.UI.Models.AdminSettings;

public class UserFoldersViewModel
{
    public string? UserReportsDir { get; set; }
    public string? Part3DDir { get; set; }
    public string? Tool3DDir { get; set; }
    public string? Catalogs { get; set; }
    public string? PresettingDir { get; set; }
    public string? PresettingToolListDir { get; set; }
    public string? SpecificLanriNorDir { get; set; }
}

public static class UserFoldersExtensions
{
    /// <summary>
    /// Copies each path across as it is, so a null or empty setting stays the same in the view
    /// model.
    /// </summary>
    public static UserFoldersViewModel ToViewModel(this UserFolders dto) => new()
    {
        UserReportsDir = dto.UserReportsDir, Part3DDir = dto.Part3DDir, Tool3DDir = dto.Tool3DDir, Catalogs = dto.Catalogs,
        PresettingDir = dto.PresettingDir, PresettingToolListDir = dto.PresettingToolListDir,
        SpecificLanriNorDir = dto.SpecificLanriNorDir
    };

    /// <summary>
    /// Each null path becomes an empty string, so the object sent back never carries null and an
    /// empty field ends up the same as one never set.
    /// </summary>
    public static UserFolders ToDto(this UserFoldersViewModel model) => new()
    {
        UserReportsDir = model.UserReportsDir ?? string.Empty, Part3DDir = model.Part3DDir ?? string.Empty,
        Tool3DDir = model.Tool3DDir ?? string.Empty, Catalogs = model.Catalogs ?? string.Empty,
        PresettingDir = model.PresettingDir ?? string.Empty, PresettingToolListDir = model.PresettingToolListDir ?? string.Empty,
        SpecificLanriNorDir = model.SpecificLanriNorDir ?? string.Empty
    };
}
