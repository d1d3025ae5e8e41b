/*
 * Builds the base URL that a self-hosted server binding listens on from its scheme, host and port.
 */
using LanriNor.Mobile.Client.Starter.Application.Data;
using LanriNor.Mobile.Client.Starter.Utils;

namespace LanriNor.Mobile.Client.Starter.Extensions;

/// <summary>
/// Extensions for self host settings.
/// </summary>
public static class BindingSettingsExtensions
{
    public static string ToSelfHostUrl(this BindingSettings settings)
    {
        return $"{settings.Schema}://{ServerUtils.SafeHostForHttpClient(settings.IP)}:{settings.Port}";
    }
}
