/*
 * Declares one call that broadcasts a NotificationRequest and returns only Success or errors.
 */
using ErrorOr;
using LanriNor.Mobile.Shared.Domain.Notifications;

namespace LanriNor.Mobile.Client.Application.Features.RemoteApis;

public interface INotificationsApi
{
    Task<ErrorOr<Success>> BroadcastAsync(NotificationRequest request,
        CancellationToken cancellationToken = default);
}
