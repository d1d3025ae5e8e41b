namespace LanriNor.Mobile.Service.Application.Notifications
{
    /// <summary>
    /// Tracks SignalR connection IDs owned by each WASM user.
    /// </summary>
    public interface IWasmUsersConnectionRegistry
    {
        /// <summary>
        /// One user may own several connections, so adding is per connection rather than per user.
        /// </summary>
        void Add(int userId, string connectionId);
        /// <summary>
        /// Removes only the given connection; other connections of the same user remain registered.
        /// </summary>
        void Remove(int userId, string connectionId);

        /// <summary>Returns user IDs that have at least one active connection, excluding <paramref name="exceptUserId"/>.</summary>
        IReadOnlyList<int> GetUserIds(int exceptUserId);

        /// <summary>Returns every connection ID registered to any of <paramref name="exceptUserIds"/> — pass the IDs of Blazor-connected users.</summary>
        IReadOnlyList<string> GetRestrictedConnectionIds(IEnumerable<int> exceptUserIds);
    }
}
