/*
 * Derives, from a self-host binding list, whether HTTPS is used and a semicolon-joined list of
 * URLs.
 */
using LanriNor.Mobile.Client.Starter.Application.Data;

namespace LanriNor.Mobile.Client.Starter.Extensions;

/// <summary>
/// Extensions for self host settings.
/// </summary>
public static class SelfHostSettingsExtensions
{
    /// <summary>
    /// True if at least one binding uses https. An empty list gives false.
    /// </summary>
    public static bool IsHttpsUsed(this SelfHostSettings settings)
    {
        return settings.Bindings.Any(b => b.Schema == SchemaType.https);
    }

    public static string ToUrls(this SelfHostSettings settings)
    {
        // Empty bindings give an empty string. Two bindings give "url1;url2" in list order.
        return String.Join(';', settings.Bindings.Select(b => b.ToSelfHostUrl()));
    }
}
