/*
 * Decides whether certificate settings are usable.
 */
using LanriNor.Mobile.Client.Starter.Application.Data;

namespace LanriNor.Mobile.Client.Starter.Extensions;

public static class CertificateSettingsExtensions
{
    public static bool IsValid(this CertificateSettings settings)
    {
        // A self-signed certificate needs no thumbprint. Any other choice is valid only with a
        // non-empty thumbprint.
        if (settings.UseSelfSignedCertificate)
        {
            return true;
        }
        else
        {
            return !String.IsNullOrEmpty(settings.Thumbprint);
        }
    }
}
