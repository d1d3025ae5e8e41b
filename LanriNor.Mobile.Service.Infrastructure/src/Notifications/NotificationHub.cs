using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.SignalR;
using LanriNor.Mobile.Service.Application.Notifications;

namespace LanriNor.Mobile.Service.Infrastructure.Notifications;

/// <summary>
/// The WebAssembly clients' notification hub; each connection is kept in the registry under the
/// user id AppUserIdProvider reads, so a broadcast can leave out some users.
/// </summary>
[Authorize]
public sealed class NotificationHub(IWasmUsersConnectionRegistry registry) : Hub<INotificationClient>
{
    public override Task OnConnectedAsync()
    {
        if (int.TryParse(Context.UserIdentifier, out var userId))
        {
            registry.Add(userId, Context.ConnectionId);
        }
        return base.OnConnectedAsync();
    }

    public override Task OnDisconnectedAsync(Exception? exception)
    {
        if (int.TryParse(Context.UserIdentifier, out var userId))
        {
            registry.Remove(userId, Context.ConnectionId);
        }
        return base.OnDisconnectedAsync(exception);
    }
}
