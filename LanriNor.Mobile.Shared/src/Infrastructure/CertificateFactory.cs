/*
 * Exports the public part of a certificate as DER bytes, the content of a .cer file.
 */
using System.Security.Cryptography.X509Certificates;

namespace LanriNor.Mobile.Shared.Infrastructure
{
    public static class CertificateFactory
    {
        public static byte[] ExportToCerFile(X509Certificate2 certificate) => certificate.Export(X509ContentType.Cert);
    }
}
