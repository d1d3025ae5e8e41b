/*
 * Reads the signed-in user from the request's claims. It builds a UserInfo, tests rights and admin
 * role against comma-separated claim values, recognizes a Windows sign-in request, and takes the
 * bearer token from the Authorization header. One private splitter turns the claim strings into
 * trimmed lists, and HasAllRights and IsAdmin both use it.
 */
using System.Security.Claims;
using Microsoft.AspNetCore.Http;
using LanriNor.Mobile.Shared;
using LanriNor.Mobile.Shared.Domain.Models;

namespace LanriNor.Mobile.Service.Infrastructure.Extensions;

public static class HttpContextExtensions
{
    public static UserInfo UserInfo(this HttpContext context)
    {
        var user = context.User;
        // A missing or non-numeric user id claim leaves id at 0 rather than failing.
        int.TryParse(user.FindFirstValue(ClaimTypesConsts.SysUserId), out var id);
        // The name falls back from the user name claim to the identity's name, then to an empty
        // string.
        return new UserInfo(id,
                            user.FindFirstValue(ClaimTypesConsts.SysRole) ?? string.Empty,
                            user.FindFirstValue(ClaimTypesConsts.SysRights) ?? string.Empty,
                            user.FindFirstValue(ClaimTypesConsts.SysUserName) ?? user.Identity?.Name ?? string.Empty);
    }

    public static bool HasAllRights(this HttpContext context, params WtRight[] rights)
    {
        // With no rights claim, granted is empty, so any requested right fails; with no rights
        // requested, All returns true.
        var granted = Split(context.User.FindFirstValue(ClaimTypesConsts.SysRights));
        // Each right matches by its enum name, ignoring case: WtRight.Read matches a claim entry
        // "read".
        return rights.All(right => granted.Contains(right.ToString(), StringComparer.OrdinalIgnoreCase));
    }

    /// <summary>
    /// Admin by the user name "Admin" or the role "admins", as the permission services decide it.
    /// </summary>
    public static bool IsAdmin(this HttpContext context) =>
        string.Equals(context.User.Identity?.Name, SysConsts.AdminUser, StringComparison.OrdinalIgnoreCase)
        || Split(context.User.FindFirstValue(ClaimTypesConsts.SysRole)).Contains(SysConsts.AdminRole, StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// A Windows sign-in request: the /windows login routes or a Negotiate/NTLM authorization header.
    /// </summary>
    public static bool IsWindowsLogin(this HttpContext context)
    {
        // A missing Authorization header gives an empty string, so both prefix tests are simply
        // false.
        var authorization = context.Request.Headers.Authorization.ToString();
        return context.Request.Path.Value?.EndsWith("/windows", StringComparison.OrdinalIgnoreCase) == true
               || authorization.StartsWith("Negotiate", StringComparison.OrdinalIgnoreCase)
               || authorization.StartsWith("NTLM", StringComparison.OrdinalIgnoreCase);
    }

    public static string? GetBearerToken(this HttpRequest request)
    {
        var authorization = request.Headers[SysConsts.Security_Authorization].ToString();
        // The scheme matches ignoring case, and the rest after the scheme and its space is
        // trimmed. A header of only the scheme and a space yields an empty string, not null.
        return authorization.StartsWith(SysConsts.Security_Bearer + " ", StringComparison.OrdinalIgnoreCase)
            ? authorization[(SysConsts.Security_Bearer.Length + 1)..].Trim()
            : null;
    }

    /// <summary>
    /// " a, ,b " becomes ["a", "b"]; entries blank after trimming are dropped, and null gives an
    /// empty array.
    /// </summary>
    private static string[] Split(string? value) =>
        value?.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries) ?? [];
}
