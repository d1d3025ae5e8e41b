/*
 * Keeps one SignalR connection to the server's notification hub and re-raises each
 * "ReceiveNotification" message through the NotificationReceived event. StartAsync reads the token
 * first. With no token it does nothing. With the token already in use it only restarts a
 * disconnected connection. With a different token it disposes the old connection and builds a new
 * one. StopAsync disposes the connection and forgets the token, so the next start always builds
 * afresh.
 */
using Flurl;
using Microsoft.AspNetCore.SignalR.Client;
using LanriNor.Mobile.Client.Application.Features;
using LanriNor.Mobile.Client.Application.Features.Notifications;
using LanriNor.Mobile.Shared.Domain.Notifications;

namespace LanriNor.Mobile.Client.Infrastructure.Notifications;

/// <summary>
/// Infrastructure-Implementierung der SignalR-Client-Seite.
/// Verbindet sich anhand des Access-Tokens mit dem Server-Hub.
/// </summary>
internal class NotificationRealtimeClient : INotificationRealtimeClient, IAsyncDisposable
{
    private readonly IAccessTokenAccessor _accessTokenAccessor;
    private readonly IApplicationContext _applicationContext;

    private HubConnection? _connection;
    /// <summary>
    /// This is the token the current connection was started with, and each start compares against
    /// it to choose between reusing and rebuilding the connection.
    /// </summary>
    private string? _connectedWithToken;

    public event Func<NotificationMessage, Task>? NotificationReceived;

    public NotificationRealtimeClient(IAccessTokenAccessor accessTokenAccessor, IApplicationContext applicationContext)
    {
        _accessTokenAccessor = accessTokenAccessor;
        _applicationContext = applicationContext;
    }

    public bool IsConnected => _connection?.State == HubConnectionState.Connected;

    public async Task StartAsync(CancellationToken cancellationToken = default)
    {
        string? token = await _accessTokenAccessor.GetAccessTokenAsync();
        if (string.IsNullOrWhiteSpace(token))
        {
            return;
        }

        if (_connection is not null && _connectedWithToken == token)
        {
            // Only a Disconnected connection is restarted here; one that is connecting or
            // reconnecting is left as it is.
            if (_connection.State == HubConnectionState.Disconnected)
            {
                await _connection.StartAsync(cancellationToken);
            }

            return;
        }

        await StopAsync(cancellationToken);

        Uri url = new Url(new Uri(_applicationContext.BaseUrl, UriKind.Absolute)).AppendPathSegments("hubs", "notifications").ToUri();

        _connection = new HubConnectionBuilder().WithUrl(url, options =>
        {
            // The accessor method itself is handed over, not the token read above, so each later
            // connect or reconnect asks for the session's token at that moment.
            options.AccessTokenProvider = _accessTokenAccessor.GetAccessTokenAsync;
        }).WithAutomaticReconnect().Build();

        _connection.On<NotificationMessage>("ReceiveNotification", async (NotificationMessage message) =>
        {
            if (NotificationReceived is not null)
            {
                await NotificationReceived(message);
            }
        });

        await _connection.StartAsync(cancellationToken);
        // This is set only after the start succeeds; if the start throws, the field stays null and
        // the next call rebuilds the connection.
        _connectedWithToken = token;
    }

    public async Task StopAsync(CancellationToken cancellationToken = default)
    {
        if (_connection is null)
        {
            return;
        }

        await _connection.DisposeAsync();
        _connection = null;
        _connectedWithToken = null;
    }

    public ValueTask DisposeAsync()
    {
        if (_connection is null)
        {
            return ValueTask.CompletedTask;
        }

        return _connection.DisposeAsync();
    }
}
