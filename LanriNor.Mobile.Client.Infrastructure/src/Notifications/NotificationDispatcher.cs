using System.Collections.Concurrent;
using LanriNor.Mobile.Client.Application.Features.Notifications;
using LanriNor.Mobile.Shared.Domain.Notifications;

namespace LanriNor.Mobile.Client.Infrastructure.Notifications;

/// <summary>
/// Infrastructure-Implementierung der <see cref="INotificationDispatcher"/>-Schnittstelle.
/// 
/// Subscriptions bilden eine hierarchische Map: User -> (Instanz -> Callback).
/// Der User-Key ist Pflicht; der secondary key ist eine zusätzliche Instance-/Connection-Unterscheidung.
/// </summary>
internal class NotificationDispatcher : INotificationDispatcher
{
    /// <summary>
    /// Outer key is the user id, inner key the instance id; concurrent maps let subscribe,
    /// unsubscribe and broadcast run from different threads.
    /// </summary>
    private readonly ConcurrentDictionary<int, ConcurrentDictionary<string, Func<NotificationMessage, Task>>> _usersWithInstances = new();

    private readonly object _subscriptionLock = new();

    public void Subscribe(int userId, string instanceId, Func<NotificationMessage, Task> callback)
    {
        // TryAdd keeps the first callback, so subscribing again with the same user and instance
        // does not replace it.
        lock (_subscriptionLock)
        {
            _usersWithInstances.GetOrAdd(userId, _ => new ConcurrentDictionary<string, Func<NotificationMessage, Task>>()).TryAdd(instanceId, callback);
        }
    }

    public void Unsubscribe(int userId, string instanceId)
    {
        lock (_subscriptionLock)
        {
            if (!_usersWithInstances.TryGetValue(userId, out ConcurrentDictionary<string, Func<NotificationMessage, Task>>? instances))
            {
                return;
            }

            instances.TryRemove(instanceId, out _);

            // Users with no remaining instances are removed so GetUserIds lists only users with live
            // subscriptions. Subscribe and Unsubscribe share a lock, so no Subscribe can land between
            // the check and the removal.
            if (instances.IsEmpty)
            {
                _usersWithInstances.TryRemove(userId, out _);
            }
        }
    }

    public IReadOnlyList<int> GetUserIds(int exceptUserId)
    {
        return _usersWithInstances.Keys.Where(userId => userId != exceptUserId).ToList().AsReadOnly();
    }

    public async Task BroadcastAsync(NotificationMessage message, IEnumerable<int> allowedUserIds)
        {
        // Deduplicating means a user listed twice still gets each callback only once; an empty
        // list sends nothing.
        HashSet<int> uniqueAllowedUserIds = [.. allowedUserIds];

        List<Task> tasks = [];

        foreach (int allowedUserId in uniqueAllowedUserIds)
        {
            if (_usersWithInstances.TryGetValue(allowedUserId, out ConcurrentDictionary<string, Func<NotificationMessage, Task>>? instanceCallbacks))
            {
                foreach (Func<NotificationMessage, Task> instanceCallback in instanceCallbacks.Values)
                {
                    // Callbacks are started without awaiting so instances run in parallel; if any
                    // fails, WhenAll rethrows after all have finished.
                    tasks.Add(instanceCallback(message));
                }
            }
        }

        await Task.WhenAll(tasks);
    }
}
