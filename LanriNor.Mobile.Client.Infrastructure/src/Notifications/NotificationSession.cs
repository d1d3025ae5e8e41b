/*
 * Stores the user name and access token, decides authentication by hosting mode, and raises
 * Changed after each update.
 */
using LanriNor.Mobile.Client.Application.Features;
using LanriNor.Mobile.Client.Application.Features.Notifications;

namespace LanriNor.Mobile.Client.Infrastructure.Notifications;

internal class NotificationSession(IApplicationContext applicationContext) : INotificationSession
{
    public event Action? Changed;

    private readonly IApplicationContext _applicationContext = applicationContext;

    public string? UserName { get; private set; }

    public string? AccessToken { get; private set; }

    /// <summary>
    /// WASM mode needs a non-blank name and token; otherwise a name alone counts, so name "ann"
    /// with no token is authenticated.
    /// </summary>
    public bool IsAuthenticated =>
        _applicationContext.IsWasm ? IsAuthenticatedWasm : IsAuthenticatedBlazor;

    private bool IsAuthenticatedWasm =>
        !string.IsNullOrWhiteSpace(UserName) &&
        !string.IsNullOrWhiteSpace(AccessToken);

    private bool IsAuthenticatedBlazor =>
        !string.IsNullOrWhiteSpace(UserName);

    public void SetAuthenticated(string userName, string accessToken)
    {
        UserName = userName;
        AccessToken = accessToken;
        // Fires after both fields are set, so handlers see a consistent pair.
        Changed?.Invoke();
    }

    public void Clear()
    {
        UserName = null;
        AccessToken = null;
        Changed?.Invoke();
    }
}
