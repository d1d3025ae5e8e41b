using Microsoft.AspNetCore.Components.Authorization;

using LanriNor.Mobile.Client.Application.Pocos.Authentication;

namespace LanriNor.Mobile.Client.Infrastructure.Authentication;

/// <summary>
/// Provides an authentication state based on a JWT token stored by the client token storage.
/// </summary>
/// <remarks>
/// Implementations encapsulate obtaining, publishing, and clearing authentication state for the UI authentication pipeline.
/// </remarks>
public interface IJwtTokenAuthenticationStateProvider
{
    /// <summary>
    /// Occurs when the authentication state changes.
    /// </summary>
    /// <remarks>
    /// Subscribers receive <see cref="AuthenticationStateChangedHandler"/> notifications when authentication transitions occur.
    /// </remarks>
    event AuthenticationStateChangedHandler? AuthenticationStateChanged;

    /// <summary>
    /// Gets the current authentication state based on the stored token.
    /// </summary>
    /// <returns>The current <see cref="AuthenticationState"/>.</returns>
    /// <remarks>
    /// This method runs on the WebAssembly thread. Implementations may call into JS interop or storage providers.
    /// </remarks>
    Task<AuthenticationState> GetAuthenticationStateAsync();

    /// <summary>
    /// Authenticates a user using the provided JWT bearer token.
    /// </summary>
    /// <param name="accessToken">The JWT token.</param>
    /// <param name="cancellationToken">Token used to observe cancellation of the operation.</param>
    /// <returns>A task representing the asynchronous operation.</returns>
    /// <exception cref="OperationCanceledException">Thrown when the operation is cancelled via the provided cancellation token.</exception>
    Task AuthenticateUserAsync(string accessToken, CancellationToken cancellationToken = default);

    /// <summary>
    /// Authenticates a user using parsed token data.
    /// </summary>
    /// <param name="parsedTokenData">The parsed token data containing authentication information.</param>
    /// <param name="cancellationToken">Token used to observe cancellation of the operation.</param>
    /// <returns>A task representing the asynchronous operation.</returns>
    /// <exception cref="OperationCanceledException">Thrown when the operation is cancelled via the provided cancellation token.</exception>
    Task AuthenticateUserAsync(ParsedTokenData parsedTokenData, CancellationToken cancellationToken = default);

    /// <summary>
    /// Logs out the current user by clearing the stored token and publishing an anonymous state.
    /// </summary>
    /// <param name="cancellationToken">Token used to observe cancellation of the operation.</param>
    /// <returns>A task representing the asynchronous operation.</returns>
    Task LogoutUserAsync(CancellationToken cancellationToken = default);

    /// <summary>
    /// Gets parsed token data from the current stored authentication token.
    /// </summary>
    /// <param name="cancellationToken">Token used to observe cancellation of the operation.</param>
    /// <returns>The parsed token data if a valid token exists; otherwise null.</returns>
    Task<ParsedTokenData?> GetParsedTokenDataAsync(CancellationToken cancellationToken = default);

    /// <summary>
    /// Parses a JWT bearer token without storing it or changing authentication state.
    /// </summary>
    /// <param name="accessToken">The JWT token to parse.</param>
    /// <param name="cancellationToken">Token used to observe cancellation of the operation.</param>
    /// <returns>The parsed token data.</returns>
    /// <exception cref="OperationCanceledException">Thrown when the operation is cancelled via the provided cancellation token.</exception>
    Task<ParsedTokenData> ParseTokenAsync(string accessToken, CancellationToken cancellationToken = default);
}
