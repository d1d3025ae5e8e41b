using System.Security.Claims;
using Microsoft.AspNetCore.Components.Authorization;
using LanriNor.Mobile.Client.Application.Features;
using LanriNor.Mobile.Client.Application.Features.Notifications;
using LanriNor.Mobile.Client.Application.Pocos.Authentication;

namespace LanriNor.Mobile.Client.Infrastructure.Authentication;

/// <summary>
/// Holds the session's JWT in memory and publishes the authentication state built from its claims;
/// the signed-in user goes into the application context, the user and token into the notification session.
/// </summary>
public class JwtTokenAuthenticationStateProvider(IApplicationContext applicationContext, INotificationSession notificationSession)
    : AuthenticationStateProvider, IJwtTokenAuthenticationStateProvider
{
    private ParsedTokenData? _parsedTokenData;

    public override Task<AuthenticationState> GetAuthenticationStateAsync()
    {
        var identity = _parsedTokenData is null ? new ClaimsIdentity() : new ClaimsIdentity(_parsedTokenData.Claims, "jwt");
        return Task.FromResult(new AuthenticationState(new ClaimsPrincipal(identity)));
    }

    public async Task AuthenticateUserAsync(string accessToken, CancellationToken cancellationToken = default)
    {
        await AuthenticateUserAsync(await ParseTokenAsync(accessToken, cancellationToken), cancellationToken);
    }

    public Task AuthenticateUserAsync(ParsedTokenData parsedTokenData, CancellationToken cancellationToken = default)
    {
        cancellationToken.ThrowIfCancellationRequested();
        _parsedTokenData = parsedTokenData;
        applicationContext.CurrentUser = new User(parsedTokenData);
        notificationSession.SetAuthenticated(applicationContext.CurrentUser.UserName, parsedTokenData.AccessToken!);
        NotifyAuthenticationStateChanged(GetAuthenticationStateAsync());
        return Task.CompletedTask;
    }

    public Task LogoutUserAsync(CancellationToken cancellationToken = default)
    {
        _parsedTokenData = null;
        notificationSession.Clear();
        NotifyAuthenticationStateChanged(GetAuthenticationStateAsync());
        return Task.CompletedTask;
    }

    public Task<ParsedTokenData?> GetParsedTokenDataAsync(CancellationToken cancellationToken = default)
    {
        return Task.FromResult<ParsedTokenData?>(_parsedTokenData ?? new ParsedTokenData());
    }

    /// <summary>
    /// The claims come from the token's payload; "exp" (Unix seconds) gives the UTC expiry, and without it
    /// the expiry stays DateTime.MinValue.
    /// </summary>
    public Task<ParsedTokenData> ParseTokenAsync(string accessToken, CancellationToken cancellationToken = default)
    {
        cancellationToken.ThrowIfCancellationRequested();
        var parsedTokenData = new ParsedTokenData { AccessToken = accessToken };
        parsedTokenData.Claims.AddRange(JwtParserHelper.ParseClaimsFromJwt(accessToken));
        var exp = parsedTokenData.Claims.FirstOrDefault(c => c.Type == "exp")?.Value;
        if (long.TryParse(exp, out var seconds))
        {
            parsedTokenData.AccessTokenExpireAt = DateTimeOffset.FromUnixTimeSeconds(seconds).UtcDateTime;
        }

        return Task.FromResult(parsedTokenData);
    }
}
