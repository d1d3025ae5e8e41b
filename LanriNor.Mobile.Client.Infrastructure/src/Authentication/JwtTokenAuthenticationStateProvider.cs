using System.Security.Claims;
using Forge.Wasm.BrowserStorages.Services.Abstraction;
using Microsoft.AspNetCore.Components.Authorization;
using LanriNor.Mobile.Client.Application.Features;
using LanriNor.Mobile.Client.Application.Features.Notifications;
using LanriNor.Mobile.Client.Application.Pocos.Authentication;

namespace LanriNor.Mobile.Client.Infrastructure.Authentication;

/// <summary>
/// Holds the session's JWT, kept in the browser's local storage (under WebAssembly it is restored from there
/// while it has not expired), and publishes the authentication state built from its claims; the signed-in user
/// goes into the application context, the user and token into the notification session.
/// </summary>
public class JwtTokenAuthenticationStateProvider(IApplicationContext applicationContext, INotificationSession notificationSession,
    ILocalStorageServiceAsync localStorage)
    : AuthenticationStateProvider, IJwtTokenAuthenticationStateProvider
{
    private const string TokenStorageKey = "AccessToken";

    private ParsedTokenData? _parsedTokenData;
    private Task? _restore;

    public override async Task<AuthenticationState> GetAuthenticationStateAsync()
    {
        await RestoreAsync();
        var identity = _parsedTokenData is null ? new ClaimsIdentity() : new ClaimsIdentity(_parsedTokenData.Claims, "jwt");
        return new AuthenticationState(new ClaimsPrincipal(identity));
    }

    /// <summary>
    /// Once per session, under WebAssembly only (the server-rendered client signs in by cookie and has no
    /// storage before its first render): the stored token signs the user in again while it has not expired.
    /// </summary>
    private Task RestoreAsync() => _restore ??= applicationContext.IsWasm ? RestoreStoredTokenAsync() : Task.CompletedTask;

    private async Task RestoreStoredTokenAsync()
    {
        var accessToken = await localStorage.GetAsync<string>(TokenStorageKey);
        if (string.IsNullOrWhiteSpace(accessToken) || _parsedTokenData is not null)
        {
            return;
        }

        var parsedTokenData = await ParseTokenAsync(accessToken);
        if (parsedTokenData.AccessTokenExpireAt < DateTime.UtcNow)
        {
            await localStorage.RemoveAsync(TokenStorageKey);
            return;
        }

        SetAuthenticated(parsedTokenData);
    }

    private void SetAuthenticated(ParsedTokenData parsedTokenData)
    {
        _parsedTokenData = parsedTokenData;
        applicationContext.CurrentUser = new User(parsedTokenData);
        notificationSession.SetAuthenticated(applicationContext.CurrentUser.UserName, parsedTokenData.AccessToken!);
    }

    public async Task AuthenticateUserAsync(string accessToken, CancellationToken cancellationToken = default)
    {
        await AuthenticateUserAsync(await ParseTokenAsync(accessToken, cancellationToken), cancellationToken);
    }

    public async Task AuthenticateUserAsync(ParsedTokenData parsedTokenData, CancellationToken cancellationToken = default)
    {
        cancellationToken.ThrowIfCancellationRequested();
        SetAuthenticated(parsedTokenData);
        await localStorage.SetAsync(TokenStorageKey, parsedTokenData.AccessToken);
        NotifyAuthenticationStateChanged(GetAuthenticationStateAsync());
    }

    public async Task LogoutUserAsync(CancellationToken cancellationToken = default)
    {
        _parsedTokenData = null;
        await localStorage.RemoveAsync(TokenStorageKey);
        notificationSession.Clear();
        NotifyAuthenticationStateChanged(GetAuthenticationStateAsync());
    }

    public async Task<ParsedTokenData?> GetParsedTokenDataAsync(CancellationToken cancellationToken = default)
    {
        await RestoreAsync();
        return _parsedTokenData ?? new ParsedTokenData();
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
