using Microsoft.Web.Administration;
using System.Security.Cryptography.X509Certificates;
using LanriNor.Mobile.Client.Starter.Application.Data;
using LanriNor.Mobile.Shared.Infrastructure;

namespace LanriNor.Mobile.Client.Starter.Extensions;

/// <summary>
/// Extensions for IIS host settings.
/// </summary>
public static class IISHostSettingsExtensions
{
    public static bool IsHttpsUsed(this IISHostSettings settings)
    {
        return settings.Bindings.Any(b => b.Schema == SchemaType.https);
    }

    public static string ToUrls(this IISHostSettings settings)
    {
        return String.Join(';', settings.Bindings.Select(b => b.ToUrl()));
    }

    /// <summary>
    /// Returns true when a binding of the other schema already uses this port, e.g. port 443 asked
    /// for http matches an https binding on 443.
    /// </summary>
    public static bool CheckPortDuplication(this IISHostSettings settings, int port, SchemaType schemaToSwap)
    {
        var schemaType = schemaToSwap == SchemaType.http ? SchemaType.https : SchemaType.http;
        var t = settings.Bindings.Where(b => b.Schema == schemaType && b.Port == port);
        return t.Any();
    }

    /// <summary>
    /// Converts the specified <see cref="IISHostSettings"/> instance into a collection of <see cref="SiteBinding"/> objects.
    /// </summary>
    /// <remarks>The method configures SSL settings for each binding based on the schema type. Bindings with
    /// the HTTPS schema are assigned an appropriate SSL certificate hash. If the HTTPS bindings use more than one host
    /// header, SNI is applied; otherwise, no SSL flags are set.</remarks>
    /// <param name="settings">The <see cref="IISHostSettings"/> instance containing the bindings to be converted.</param>
    /// <returns>An <see cref="IEnumerable{T}"/> of <see cref="SiteBinding"/> objects corresponding to the bindings in the
    /// specified <see cref="IISHostSettings"/>.</returns>
    public static IEnumerable<SiteBinding> ToSiteBindings(this IISHostSettings settings)
    {
        // ToList materializes the bindings once, so the SSL flags set afterwards apply to the same
        // objects that are returned.
        return settings.Bindings.Select(
                                        b =>
                                        {
                                            var sb = new SiteBinding()
                                            {
                                                Protocol = b.Schema.ToString(),
                                                BindingInformation = b.ToIISBindingInformation(),
                                            };
                                            return sb.ConfigureSslHash(b);
                                        })
                                .ToList()
                                .ConfigureSslFlags(settings);
    }

    /// <summary>
    /// Only https bindings get a certificate hash; the thumbprint is looked up in the local
    /// machine's personal store.
    /// </summary>
    public static SiteBinding ConfigureSslHash(this SiteBinding siteBindings, IISBindingSettings bindingSettings)
    {
        if (siteBindings.Protocol.Equals(SchemaType.https.ToString(), StringComparison.OrdinalIgnoreCase))
        {
            // The certificate is disposed once its hash has been copied.
            using var certificate = CertificateAccess.FindByThumbprint(StoreName.My, StoreLocation.LocalMachine, bindingSettings.CertificateSettings.Thumbprint);
            siteBindings.CertificateHash = certificate.GetCertHash();
        }
        return siteBindings;
    }

    public static IEnumerable<SiteBinding> ConfigureSslFlags(this IEnumerable<SiteBinding> siteBindings, IISHostSettings settings)
    {
        // This counts distinct host headers among https bindings, not bindings: two https bindings
        // sharing one host give 1.
        var numHttpsBindingsWithTheSameHost = settings.Bindings.Where(b => b.Schema == SchemaType.https)
                                                      .GroupBy(b => b.HostHeader)
                                                      .Count();
        // With more than one distinct host, SNI is turned on so IIS can pick the certificate per
        // host name; otherwise no SSL flags are set. Both branches use the personal store.
        if (numHttpsBindingsWithTheSameHost > 1)
        {
            foreach (var siteBinding1 in siteBindings.Where(s => s.Protocol.Equals(SchemaType.https.ToString(), StringComparison.OrdinalIgnoreCase)))
            {
                siteBinding1.SslFlags = SslFlags.Sni;
                siteBinding1.CertificateStoreName = StoreName.My.ToString();
            }
        }
        else
        {
            foreach (var siteBinding2 in siteBindings.Where(s => s.Protocol.Equals(SchemaType.https.ToString(), StringComparison.OrdinalIgnoreCase)))
            {
                siteBinding2.SslFlags = SslFlags.None;
                siteBinding2.CertificateStoreName = StoreName.My.ToString();
            }
        }
        return siteBindings;
    }
}
