using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;

namespace LanriNor.Mobile.Client.Docs.Data
{
    internal class ReleaseNoteComparer : IComparer<string>
    {
        public int Compare(string x, string y)
        {
            if (x == null && y == null) return 0;
            // A null string sorts ahead of every version, even though versions run newest first.
            if (x == null) return -1;
            if (y == null) return 1;

            // Parts are compared as numbers, not text, so "2.10.3" comes before "2.9.0" because 10
            // > 9. A part that isn't a number makes int.Parse throw.
            var xParts = x.Split('.');
            var yParts = y.Split('.');

            // Major version (descending order)
            var xMajor = int.Parse(xParts[0]);
            var yMajor = int.Parse(yParts[0]);
            if (xMajor != yMajor) return yMajor.CompareTo(xMajor); // We sort in descending order (biggest version number first)

            // Minor version (descending order)
            var xMinor = xParts.Length > 1 ? int.Parse(xParts[1]) : 0;
            var yMinor = yParts.Length > 1 ? int.Parse(yParts[1]) : 0;
            if (xMinor != yMinor) return yMinor.CompareTo(xMinor); // We sort in descending order (biggest version number first)

            // Build version (descending order)
            var xBuild = xParts.Length > 2 ? int.Parse(xParts[2]) : 0;
            var yBuild = yParts.Length > 2 ? int.Parse(yParts[2]) : 0;
            if (xBuild != yBuild) return yBuild.CompareTo(xBuild); // We sort in descending order (biggest version number first)

            // Missing parts count as zero, so "2" and "2.0.0" are equal. Any part after the third
            // is ignored.
            return 0;
        }
    }
}
