/*
 * Exposes the notification session's token as an already completed task, so async callers get
 * whatever value the session holds at call time, including null.
 */
using LanriNor.Mobile.Client.Application.Features.Notifications;

namespace LanriNor.Mobile.Client.Infrastructure.Notifications;

/// <summary>
/// Infrastructure-Implementierung für den Zugriff auf das aktuelle Access-Token.
/// </summary>
internal class AccessTokenAccessor : IAccessTokenAccessor
{
    private readonly INotificationSession _notificationSession;

    public AccessTokenAccessor(INotificationSession notificationSession)
    {
        _notificationSession = notificationSession;
    }

    public Task<string?> GetAccessTokenAsync()
    {
        return Task.FromResult(_notificationSession.AccessToken);
    }
}
