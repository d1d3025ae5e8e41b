using ErrorOr;
using Microsoft.Extensions.Logging;
using System.Security.Claims;
using LanriNor.Mobile.Client.Application.Pocos.Authentication;

namespace LanriNor.Mobile.Client.Infrastructure.Authentication;

/// <summary>
/// Provides authentication services for user login, logout, and access token validation using configured API and state
/// providers.
/// </summary>
/// <remarks>AuthenticationService coordinates authentication operations by interacting with an authentication API
/// and a JWT token authentication state provider. It is typically used to manage user sessions, retrieve current user
/// information, and validate access tokens. All methods are asynchronous and support cancellation. Thread safety
/// depends on the implementations of the injected dependencies.</remarks>
internal sealed class AuthenticationService
     : IAuthenticationService
{
    private readonly ILogger<AuthenticationService> _logger;
    private readonly IAuthenticationApi _authenticationApi;
    private readonly IJwtTokenAuthenticationStateProvider _authenticationStateProvider;

    /// <summary>
    /// Initializes a new instance of the AuthenticationService class with the specified logger, authentication API, and
    /// authentication state provider.
    /// </summary>
    /// <param name="logger">The logger used to record authentication events and errors.</param>
    /// <param name="authenticationApi">The API client responsible for communicating with the authentication service.</param>
    /// <param name="authenticationStateProvider">The provider that manages JWT token authentication state for the application.</param>
    public AuthenticationService(
        ILogger<AuthenticationService> logger,
        IAuthenticationApi authenticationApi,
        IJwtTokenAuthenticationStateProvider authenticationStateProvider)
    {
        _logger = logger;
        _authenticationApi = authenticationApi;
        _authenticationStateProvider = authenticationStateProvider;
    }

    /// <summary>
    /// Authenticates a user with the specified credentials and retrieves parsed token data if authentication succeeds.
    /// </summary>
    /// <remarks>If authentication fails, the method logs the user out and returns an empty result. This
    /// method is asynchronous and does not block the calling thread.</remarks>
    /// <param name="userName">The user name to authenticate.</param>
    /// <param name="password">The password associated with the specified user name.</param>
    /// <param name="cancellationToken">A token to monitor for cancellation requests. The default value is None.</param>
    /// <returns>A task that represents the asynchronous operation. The task result contains the parsed token data for the
    /// authenticated user. If authentication fails, the result is an empty ParsedTokenData instance.</returns>
    public async Task<ParsedTokenData> AuthenticateUserAsync(string userName, string password, CancellationToken cancellationToken = default)
    {
        if (_logger.IsEnabled(LogLevel.Debug))
        {
            _logger.LogDebug("AuthenticateUserAsync, authenticate user...");
        }

        // The result starts empty, so a failed sign-in returns default token data and does not
        // throw.
        ParsedTokenData parsedTokenData = new();
        // The ErrorOr result carries the raw token string on success.
        ErrorOr.ErrorOr<string> result = await _authenticationApi.GetTokenAsync(userName, password, cancellationToken);

        if (result.IsError)
        {
            if (_logger.IsEnabled(LogLevel.Debug))
            {
                _logger.LogDebug("AuthenticateUserAsync, authentication failed");
            }

            // On failure, any earlier session is cleared, so a stale token cannot stay active
            // after a rejected sign-in.
            await LogoutUserAsync(cancellationToken);
        }
        else
        {
            // The token is stored before parsing, because GetParsedTokenDataAsync reads it back
            // from the state provider.
            await _authenticationStateProvider.AuthenticateUserAsync(result.Value, cancellationToken);
            parsedTokenData = await _authenticationStateProvider.GetParsedTokenDataAsync(cancellationToken);

            if (_logger.IsEnabled(LogLevel.Debug))
            {
                _logger.LogDebug("AuthenticateUserAsync, authentication was successful");
            }
        }

        return parsedTokenData;
    }

    /// <summary>
    /// Authenticates the current user using Windows authentication.
    /// </summary>
    /// <remarks>If authentication fails, the method logs the user out and returns empty token data. This
    /// method does not throw if authentication is unsuccessful.</remarks>
    /// <param name="cancellationToken">A cancellation token that can be used to cancel the operation before it completes.</param>
    /// <returns>A task that represents the asynchronous operation. The task result contains the parsed token data for the
    /// authenticated user, or empty token data if authentication fails.</returns>
    public async Task<ParsedTokenData> AuthenticateUserByWindowsAsync(CancellationToken cancellationToken = default)
    {
        if (_logger.IsEnabled(LogLevel.Debug))
        {
            _logger.LogDebug("AuthenticateUserByWindowsAsync, authenticate user...");
        }

        ParsedTokenData parsedTokenData = new();
        // Same flow as the user-name sign-in, but the token comes from the Windows identity.
        ErrorOr.ErrorOr<string> result = await _authenticationApi.GetTokenByWindowsAsync(cancellationToken);

        if (result.IsError)
        {
            if (_logger.IsEnabled(LogLevel.Debug))
            {
                _logger.LogDebug("AuthenticateUserByWindowsAsync, authentication failed");
            }

            // The session is cleared as for a failed password sign-in.
            await LogoutUserAsync(cancellationToken);
        }
        else
        {
            // The token must be stored first, because parsing reads the stored token.
            await _authenticationStateProvider.AuthenticateUserAsync(result.Value, cancellationToken);
            parsedTokenData = await _authenticationStateProvider.GetParsedTokenDataAsync(cancellationToken);

            if (_logger.IsEnabled(LogLevel.Debug))
            {
                _logger.LogDebug("AuthenticateUserByWindowsAsync, authentication was successful");
            }
        }

        return parsedTokenData;
    }

    /// <summary>
    /// Asynchronously retrieves parsed token data representing the current user's authentication information.
    /// </summary>
    /// <param name="cancellationToken">A cancellation token that can be used to cancel the operation before it completes.</param>
    /// <returns>A task that represents the asynchronous operation. The task result contains the parsed token data for the
    /// current user.</returns>
    public async Task<ParsedTokenData> GetCurrentUserInfoAsync(CancellationToken cancellationToken = default)
    {
        return await _authenticationStateProvider.GetParsedTokenDataAsync(cancellationToken);
    }

    /// <summary>
    /// Logs out the current user asynchronously.
    /// </summary>
    /// <param name="cancellationToken">A cancellation token that can be used to cancel the logout operation before it completes.</param>
    /// <returns>A task that represents the asynchronous logout operation.</returns>
    public async Task LogoutUserAsync(CancellationToken cancellationToken = default)
    {
        await _authenticationStateProvider.LogoutUserAsync(cancellationToken);
    }

    /// <summary>
    /// Asynchronously validates the current access token to determine if it is present and valid.
    /// </summary>
    /// <remarks>This method checks both the presence of the access token and whether its expiration time has
    /// passed. It does not verify the token's authenticity with a remote service.</remarks>
    /// <param name="cancellationToken">A cancellation token that can be used to cancel the operation before it completes.</param>
    /// <returns>A task that represents the asynchronous operation. The result contains <see langword="true"/> if the access
    /// token is present and has not expired; otherwise, <see langword="false"/>.</returns>
    public async Task<bool> ValidateTokenAsync(CancellationToken cancellationToken = default)
    {
        var parsedTokenData = await _authenticationStateProvider.GetParsedTokenDataAsync(cancellationToken);
        // The token counts as valid up to and including its expiry instant. The expiry is compared
        // with UtcNow, so AccessTokenExpireAt must be in UTC. Only the token's presence and expiry
        // are checked; its signature is not.
        bool result = !string.IsNullOrWhiteSpace(parsedTokenData.AccessToken) &&
               parsedTokenData.AccessTokenExpireAt >= DateTime.UtcNow;

        return result;
    }
}
