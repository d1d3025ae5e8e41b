/*
 * Reports the entry assembly's version, reading it through reflection on every call instead of
 * caching it.
 */
using System.Reflection;

namespace GalviDex.Base.Info
{
    public static class AppVersion
    {
        public static int Major { get { return Assembly.GetEntryAssembly().GetName().Version.Major; } }
        public static int Minor { get { return Assembly.GetEntryAssembly().GetName().Version.Minor; }}
        public static int Build { get { return Assembly.GetEntryAssembly().GetName().Version.Build; }}
        public static int Revision { get { return Assembly.GetEntryAssembly().GetName().Version.Revision; }}
        public new static string ToString()
        {
            return Assembly.GetEntryAssembly().GetName().Version.ToString();
        }
    }
}
