/*
 * Holds five folder paths as settable strings, each starting empty rather than null until
 * assigned.
 */
namespace LanriNor.Mobile.Service.Domain.Models.FolderSettings;

public class UserFoldersInternal
{
    public string UserReportsDir { get; set; } = string.Empty;
    public string Part3DDir { get; set; } = string.Empty;
    public string Tool3DDir { get; set; } = string.Empty;
    public string Documents { get; set; } = string.Empty;
    public string PresettingDir { get; set; } = string.Empty;
}
