/*
 * Wraps a single folder set, which starts as an empty instance.
 */
namespace LanriNor.Mobile.Service.Domain.Models.FolderSettings;

public class UserFoldersSettingsInternal
{
    public UserFoldersInternal UserFolders { get; set; } = new UserFoldersInternal();
}
