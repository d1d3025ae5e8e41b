/*
 * Finds the application root as the parent of the running assembly's folder and derives a short
 * folder tag from that path.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;

namespace LanriNor.Mobile.Shared
{
    public static class ServerConsts
    {
        public static readonly string AppRootFolder = Path.GetFullPath(
           Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location),"..")
        );

        public static readonly string PostfixByVersionAndAppRootFolder;

        static ServerConsts()
        {
            // Empty pieces from leading or doubled separators are dropped, so x[0] below always
            // exists.
            var segments = AppRootFolder
                .Split(Path.DirectorySeparatorChar)
                .Where(x => !string.IsNullOrWhiteSpace(x) && x != ":")
                .ToArray();

            // Every segment except the last contributes its lowercased first letter, and the last
            // is appended whole after a dash: C:\Program Files\LanriNor\App gives c, p, l and
            // -app, so "cpl-app".
            PostfixByVersionAndAppRootFolder = string.Join(
                string.Empty,
                segments.Select((x, i) =>
                {
                    var res = string.Empty;
                    if (segments.Length - 1 == i)
                    {
                        res = "-" + x.ToLower();
                    }
                    else
                    {
                        res = Char.ToLower(x[0]).ToString();
                    }
                    return res;
                })
            );
        }
    }
}
