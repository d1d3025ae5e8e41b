using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;

namespace LanriNor.Mobile.Shared.Infrastructure
{
    public static class CertificateAccess
    {
        public static X509Certificate2 FindByThumbprint(StoreName storeName, StoreLocation storeLocation, string thumbprint)
        {
            using (var store = new X509Store(storeName, storeLocation))
            {
                store.Open(OpenFlags.ReadOnly);
                return store.Certificates.Find(X509FindType.FindByThumbprint, thumbprint ?? string.Empty, false).OfType<X509Certificate2>().FirstOrDefault();
            }
        }

        public static IEnumerable<X509Certificate2> GetAllFromStore(StoreName storeName, StoreLocation storeLocation)
        {
            using (var store = new X509Store(storeName, storeLocation))
            {
                store.Open(OpenFlags.ReadOnly);
                return store.Certificates.OfType<X509Certificate2>().ToList();
            }
        }
    }
}
