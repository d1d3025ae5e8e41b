// Stand-in where the platform has no machine certificate store (off Windows the LocalMachine stores
// are only Root and CertificateAuthority): a LocalMachine store of another name is the current
// user's store of that name.
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;

namespace LanriNor.Mobile.Shared.Infrastructure
{
    public static class CertificateAccess
    {
        public static X509Certificate2 FindByThumbprint(StoreName storeName, StoreLocation storeLocation, string thumbprint)
        {
            using (var store = new X509Store(storeName, Location(storeName, storeLocation)))
            {
                store.Open(OpenFlags.ReadOnly);
                return store.Certificates.Find(X509FindType.FindByThumbprint, thumbprint ?? string.Empty, false).OfType<X509Certificate2>().FirstOrDefault();
            }
        }

        public static IEnumerable<X509Certificate2> GetAllFromStore(StoreName storeName, StoreLocation storeLocation)
        {
            using (var store = new X509Store(storeName, Location(storeName, storeLocation)))
            {
                store.Open(OpenFlags.ReadOnly);
                return store.Certificates.OfType<X509Certificate2>().ToList();
            }
        }

        private static StoreLocation Location(StoreName storeName, StoreLocation storeLocation) =>
            storeLocation == StoreLocation.LocalMachine && storeName != StoreName.Root && storeName != StoreName.CertificateAuthority
            && !RuntimeInformation.IsOSPlatform(OSPlatform.Windows) ? StoreLocation.CurrentUser : storeLocation;
    }
}
