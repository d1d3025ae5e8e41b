/*
 * Holds the signed-in user name and access token, with set and clear operations and a Changed
 * event.
 */
namespace LanriNor.Mobile.Client.Application.Features.Notifications;

public interface INotificationSession
{
    event Action? Changed;

    string? UserName { get; }
    string? AccessToken { get; }
    bool IsAuthenticated { get; }

    void SetAuthenticated(string userName, string accessToken);
    void Clear();
}
