/*
 * Tells SignalR which user a hub connection belongs to by reading the name-identifier claim from
 * the connection's principal; a connection with no principal maps to no user.
 */
using System.Security.Claims;
using Microsoft.AspNetCore.SignalR;

namespace LanriNor.Mobile.Service.Infrastructure.Notifications;

public sealed class AppUserIdProvider : IUserIdProvider
{
    public string? GetUserId(HubConnectionContext connection)
    {
        var principal = connection.User;
        if (principal is null)
        {
            return null;
        }

        return principal.FindFirstValue(ClaimTypes.NameIdentifier);
    }
}
