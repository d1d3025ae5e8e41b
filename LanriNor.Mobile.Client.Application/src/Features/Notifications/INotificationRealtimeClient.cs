/*
 * Declares a disposable realtime connection with explicit start and stop calls, a connection flag,
 * and an asynchronous event that carries received notification messages.
 */
using LanriNor.Mobile.Shared.Domain.Notifications;

namespace LanriNor.Mobile.Client.Application.Features.Notifications;

public interface INotificationRealtimeClient : IAsyncDisposable
{
    event Func<NotificationMessage, Task>? NotificationReceived;

    bool IsConnected { get; }

    Task StartAsync(CancellationToken cancellationToken = default);
    Task StopAsync(CancellationToken cancellationToken = default);
}
