using System.Net;
using LanriNor.Mobile.Client.Starter.Application.Data;
using LanriNor.Mobile.Client.Starter.Utils;

namespace LanriNor.Mobile.Client.Starter.Extensions;

/// <summary>
/// Extensions for IIS binding settings.
/// </summary>
public static class IISBindingSettingsExtensions
{
    /// <summary>
    /// Returns binding info for IIS.
    /// </summary>
    public static string ToIISBindingInformation(this IISBindingSettings settings)
    {
        // True only when every dot-separated part parses as an integer and the whole string
        // parses as an IP address; in every other case the binding address becomes "*".
        var isIP = settings.IP.Split('.').Select(x => {
                                         return Int32.TryParse(x, out var a);
                                     }
                                    ).Aggregate(true, (x, y) => x && y) && IPAddress.TryParse(settings.IP, out var ip);

        // The host header is trimmed and lower-cased; null becomes empty.
        var hostHeader = settings.HostHeader?.Trim().ToLower() ?? String.Empty;
        // Format is "address:port:host"; "*", "localhost" and an empty host give an empty host
        // part, so the binding is not limited to one host name.
        return $"{(isIP ? settings.IP : "*")}:{settings.Port}:{(hostHeader == "*" || String.Equals(hostHeader, "localhost", StringComparison.OrdinalIgnoreCase) || String.IsNullOrEmpty(hostHeader) ? "" : hostHeader)}";
    }

    public static string ToUrl(this IISBindingSettings settings)
    {
        var host = settings.HostHeader?.Trim().ToLower() ?? String.Empty;
        if (host == "*" || String.Equals(host, "localhost", StringComparison.OrdinalIgnoreCase) || String.IsNullOrEmpty(host))
        {
            // When the host is empty the IP is used; "*" and "localhost" are kept and only passed
            // through SafeHostForHttpClient.
            host = ServerUtils.SafeHostForHttpClient(String.IsNullOrEmpty(host) ? ServerUtils.SafeHostForHttpClient(settings.IP) : host);
        }
        return $"{settings.Schema}://{host}:{settings.Port}";
    }
}
