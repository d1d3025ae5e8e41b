using System.Security.Claims;
using System.Text.Json;

namespace LanriNor.Mobile.Client.Infrastructure.Authentication;

/// <summary>
/// Provides helper methods for parsing and extracting claims from JSON Web Tokens (JWTs).
/// </summary>
/// <remarks>JwtParserHelper is a static utility class intended for internal use within the authentication
/// infrastructure. It enables retrieval of claims embedded in a JWT for further processing or validation, but does not
/// perform token validation or verification. This class is thread-safe.</remarks>
public static class JwtParserHelper
{
    /// <summary>
    /// Extracts claims from the payload of a JSON Web Token (JWT) and returns them as a list of key-value pairs.
    /// </summary>
    /// <remarks>This method supports both single and array values for claims, including the
    /// "http://schemas.microsoft.com/ws/2008/06/identity/claims/role" claim, which may be represented as a JSON array.
    /// The method does not validate the signature or expiration of the JWT.</remarks>
    /// <param name="jwtAccessToken">The JWT access token to parse. Must be a valid JWT string with a payload segment.</param>
    /// <returns>A list of <see cref="Claim"/> objects representing the claims found in the JWT payload. The list will be empty if
    /// <paramref name="jwtAccessToken"/> is null or empty.</returns>
    public static List<Claim> ParseClaimsFromJwt(string jwtAccessToken)
    {
        var claims = new List<Claim>();

        // Null or empty input returns an empty list.
        if (!string.IsNullOrEmpty(jwtAccessToken) && jwtAccessToken.Length > 0)
        {
            // Only the middle segment (the payload) is decoded. The signature is neither read nor
            // checked.
            var payload = jwtAccessToken.Split('.')[1];
            var jsonBytes = ParseBase64WithoutPadding(payload);
            // Values deserialize as JsonElement, so ToString() yields the raw JSON text for
            // arrays.
            var keyValuePairs = JsonSerializer.Deserialize<Dictionary<string, object>>(jsonBytes);

            // Roles
            keyValuePairs!.TryGetValue("http://schemas.microsoft.com/ws/2008/06/identity/claims/role", out object? roles);
            if (roles != null)
            {
                // The role claim can be one string or a JSON array. An array becomes one claim per
                // role.
                bool isArray = roles!.ToString()!.Trim().StartsWith('[');
                if (isArray)
                {
                    var parsedRoles = JsonSerializer.Deserialize<string[]>(roles!.ToString()!);
                    foreach (var parsedRole in parsedRoles!)
                    {
                        claims.Add(new Claim("http://schemas.microsoft.com/ws/2008/06/identity/claims/role", parsedRole));
                    }
                }
                else
                    claims.Add(new Claim("http://schemas.microsoft.com/ws/2008/06/identity/claims/role", roles.ToString()!));

                // Remove roles from keyValuePairs
                keyValuePairs.Remove("http://schemas.microsoft.com/ws/2008/06/identity/claims/role");
            }

            // Add all remaining claims
            claims.AddRange(keyValuePairs.Select(kvp => new Claim(kvp.Key, kvp.Value.ToString()!)));
        }

        return claims;
    }

    /// <summary>
    /// Converts a Base64Url-encoded string without padding into its original byte representation.
    /// </summary>
    /// <param name="base64">A Base64Url-encoded string that may be missing trailing padding characters ('='). Cannot be null or empty.</param>
    /// <returns>A byte array containing the decoded data represented by the input string.</returns>
    private static byte[] ParseBase64WithoutPadding(string base64)
    {
        // Converts the URL-safe alphabet back to standard Base64 before decoding.
        base64 = base64.Replace('-', '+').Replace('_', '/');
        // Padding is restored to a multiple of 4. For example, length 10 gets "==" and length 11
        // gets "=". A remainder of 1 is not valid Base64 and makes FromBase64String throw.
        switch (base64.Length % 4)
        {
            case 2: base64 += "=="; break;
            case 3: base64 += "="; break;
        }
        return Convert.FromBase64String(base64);
    }
}
