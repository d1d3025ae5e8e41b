/*
 * Declares a registry of notification callbacks keyed by user id and instance id, a lookup of user
 * ids that leaves one out, and a broadcast that takes a message and a set of allowed user ids.
 */
using LanriNor.Mobile.Shared.Domain.Notifications;

namespace LanriNor.Mobile.Client.Application.Features.Notifications;

public interface INotificationDispatcher
{
    void Subscribe(int userId, string instanceId, Func<NotificationMessage, Task> callback);
    void Unsubscribe(int userId, string instanceId);

    IReadOnlyList<int> GetUserIds(int exceptUserId);

    Task BroadcastAsync(NotificationMessage message, IEnumerable<int> allowedUserIds);
}
