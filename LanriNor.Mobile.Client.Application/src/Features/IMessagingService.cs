/*
 * SendDashboardChanged takes sender and arguments in event-handler shape; subscribers listen on
 * OnDashboardChanged.
 */
namespace LanriNor.Mobile.Client.Application.Features;

public interface IMessagingService
{
    event EventHandler? OnDashboardChanged;

    void SendDashboardChanged(object? sender, EventArgs e);
}
