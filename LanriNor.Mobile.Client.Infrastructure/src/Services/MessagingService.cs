using LanriNor.Mobile.Client.Application.Features;

namespace LanriNor.Mobile.Client.Infrastructure.Services;

internal class MessagingService : IMessagingService
{
    /// <summary>
    /// The event handler to be invoked when the dashboard changes.
    /// </summary>
    public event EventHandler? OnDashboardChanged;

    /// <summary>
    /// Relays a dashboard change to subscribers, passing the caller's sender and args unchanged;
    /// with no subscribers nothing happens.
    /// </summary>
    public void SendDashboardChanged(object? sender, EventArgs e)
    {
        OnDashboardChanged?.Invoke(sender, e);
    }
}
