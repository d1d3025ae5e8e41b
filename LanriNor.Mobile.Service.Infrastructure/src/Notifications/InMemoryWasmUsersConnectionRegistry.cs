/*
 * Tracks, in process memory, the open connection ids of each numeric user id, so callers can list
 * the other connected users and gather the connections of chosen users.
 */
using System.Collections.Concurrent;
using LanriNor.Mobile.Service.Application.Notifications;

namespace LanriNor.Mobile.Service.Infrastructure.Notifications;

public sealed class InMemoryWasmUsersConnectionRegistry : IWasmUsersConnectionRegistry
{
    /// <summary>
    /// User id to a concurrent set of connection ids; the byte value is always 0, so adding the
    /// same connection twice keeps one entry.
    /// </summary>
    private readonly ConcurrentDictionary<int, ConcurrentDictionary<string, byte>> _connections = new();

    private readonly object _lock = new();

    public void Add(int userId, string connectionId)
    {
        lock (_lock)
        {
            var bag = _connections.GetOrAdd(userId, _ => new ConcurrentDictionary<string, byte>());
            bag.TryAdd(connectionId, 0);
        }
    }

    public void Remove(int userId, string connectionId)
    {
        lock (_lock)
        {
            if (!_connections.TryGetValue(userId, out var bag)) return;

            bag.TryRemove(connectionId, out _);
            // Dropping an emptied user inside the shared lock stops a concurrent Add from putting
            // a connection into a set that has just been removed.
            if (bag.IsEmpty)
            {
                _connections.TryRemove(userId, out _);
            }
        }
    }

    public IReadOnlyList<int> GetUserIds(int exceptUserId)
    {
        // The given user is left out; if that id is not registered, every connected user is
        // returned, and the list is a copy taken at call time.
        return _connections.Keys.Where(userId => userId != exceptUserId).ToList().AsReadOnly();
    }

    /// <summary>
    /// Gathers connection ids only for users whose ids appear in the argument; an empty argument
    /// yields an empty array.
    /// </summary>
    public IReadOnlyList<string> GetRestrictedConnectionIds(IEnumerable<int> exceptUserIds)
    {
        var exceptUserIdsSet = new HashSet<int>();
        foreach (var id in exceptUserIds) exceptUserIdsSet.Add(id);

        var connections = new List<string>();
        foreach (var kvp in _connections.Cast<KeyValuePair<int, ConcurrentDictionary<string, byte>>>()
                     .Where(kvp => exceptUserIdsSet.Contains(kvp.Key)))
        {
            connections.AddRange(kvp.Value.Keys);
        }

        return connections.ToArray();
    }
}
