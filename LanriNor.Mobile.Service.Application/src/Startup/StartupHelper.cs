/*
 * Creates a folder when it does not already exist and leaves an existing one untouched.
 */
namespace LanriNor.Mobile.Service.Application.Startup;

public static class StartupHelper
{
    public static void EnsureFolder(string folder)
    {
        if (!Directory.Exists(folder))
        {
            Directory.CreateDirectory(folder);
        }
    }
}
