/*
 * Declares an obsolete IPC contract for occupying and releasing a license of a given type, with
 * each call answering with a bool, and an enum that has a single license type.
 */
using System;

namespace LanriNor.Mobile.Service.Ipc.Interfaces
{
    [Obsolete("This code belongs to a deprecated licensing system")]
    public enum LicenseTypes
    {
        RMP = 0
    }

    [Obsolete("This code belongs to a deprecated licensing system")]
    public interface ILicenseService
    {
        [Obsolete("This code belongs to a deprecated licensing system")]
        bool OccupyLicense(LicenseTypes licenseTypes);

        [Obsolete("This code belongs to a deprecated licensing system")]
        bool ReleaseLicense(LicenseTypes licenseTypes);
    }
}
