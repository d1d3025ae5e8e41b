/*
 * Marks API version descriptions as allowed only when their group name is not "v" followed by
 * digits, e.g. "v1" fails.
 */
using Asp.Versioning.ApiExplorer;
using System.Text.RegularExpressions;

namespace LanriNor.Mobile.Service.API.Extensions;

public static partial class ApiVersionDescriptionExtensions
{
    public static bool IsAllowedVersion(this ApiVersionDescription description) => !AllowedVersion().IsMatch(description.GroupName);

    [GeneratedRegex("^v\\d+$")]
    private static partial Regex AllowedVersion();
}
