using System.Security.Cryptography;
using System.Text;

namespace LanriNor.Mobile.Shared.Domain.Entities.Data;

/// <summary>
/// PHash (32 characters): Base64 of the first 24 bytes of SHA-256 over "AppUserId:password", so the
/// same password gives another hash for another user.
/// </summary>
public static class AppUserPasswordExtensions
{
    public static string CreatePasswordHash(this AppUser user, string password) =>
        Convert.ToBase64String(SHA256.HashData(Encoding.UTF8.GetBytes($"{user.AppUserId}:{password}")), 0, 24);

    public static bool IsPasswordValid(this AppUser user, string password) =>
        user.Phash is not null && CryptographicOperations.FixedTimeEquals(
            Encoding.ASCII.GetBytes(user.Phash), Encoding.ASCII.GetBytes(user.CreatePasswordHash(password)));
}
