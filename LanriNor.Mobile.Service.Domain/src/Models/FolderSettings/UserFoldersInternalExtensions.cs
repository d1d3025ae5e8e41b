/*
 * Copies a shared UserFolders settings object into a new UserFoldersInternal; four paths keep
 * their names, while the source's Catalogs path is stored as Documents.
 */
using LanriNor.Mobile.Shared.Settings;

namespace LanriNor.Mobile.Service.Domain.Models.FolderSettings;

public static class UserFoldersInternalExtensions
{
    public static UserFoldersInternal ToInternal(this UserFolders folders)
    {
        return new UserFoldersInternal
        {
            UserReportsDir = folders.UserReportsDir,
            Part3DDir = folders.Part3DDir,
            Tool3DDir = folders.Tool3DDir,
            Documents = folders.Catalogs,
            PresettingDir = folders.PresettingDir
        };
    }
}
