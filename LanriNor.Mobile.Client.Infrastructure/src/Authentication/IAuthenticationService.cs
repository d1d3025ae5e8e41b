using ErrorOr;
using LanriNor.Mobile.Client.Application.Pocos.Authentication;

namespace LanriNor.Mobile.Client.Infrastructure.Authentication;

/// <summary>
/// Provide methods to work with authentication tokens in client infrastructure.
/// </summary>
/// <remarks>
/// This service combines interactions with the authentication API and the client authentication state provider.
/// </remarks>
public interface IAuthenticationService
{
    /// <summary>
    /// Authenticates a user by requesting and storing a JWT token.
    /// </summary>
    /// <param name="userName">The user's username.</param>
    /// <param name="password">The user's plain password.</param>
    /// <param name="cancellationToken">Token used to observe cancellation of the operation.</param>
    /// <returns>The parsed token data when authentication succeeds.</returns>
    /// <exception cref="OperationCanceledException">Thrown when the operation is cancelled via the provided cancellation token.</exception>
    Task<ParsedTokenData> AuthenticateUserAsync(string userName, string password, CancellationToken cancellationToken = default);

    /// <summary>
    /// Authenticates a user using Windows Authentication (Negotiate) and stores the resulting JWT token.
    /// </summary>
    /// <remarks>
    /// This method attempts to authenticate the current Windows user by invoking the underlying API's
    /// Windows-based token endpoint.
    ///
    /// Requirements and behavior:
    /// - Attempts to obtain an authentication token using the platform Windows identity of the caller.
    /// - Works only when the execution environment provides the authenticated Windows identity to the
    ///   client infrastructure (for example, when the client runs on a Windows machine where default
    ///   network credentials are available to the underlying HTTP client).
    /// - When successful the method stores the token using the client token storage and publishes the
    ///   authentication state change.
    /// </remarks>
    /// <param name="cancellationToken">Token used to observe cancellation of the operation.</param>
    /// <returns>
    /// On success returns the parsed token data.
    ///
    /// Throws:
    /// - OperationCanceledException if the operation is cancelled via <paramref name="cancellationToken"/>.
    /// </returns>
    Task<ParsedTokenData> AuthenticateUserByWindowsAsync(CancellationToken cancellationToken = default);



    /// <summary>
    /// Logs out the current user by terminating the authentication session.
    /// </summary>
    /// <param name="cancellationToken">Token used to observe cancellation of the operation.</param>
    Task LogoutUserAsync(CancellationToken cancellationToken = default);

    /// <summary>
    /// Retrieves information about the current user from the stored authentication token.
    /// </summary>
    /// <param name="cancellationToken">Token used to observe cancellation of the operation.</param>
    /// <returns>Parsed token data containing user information.</returns>
    Task<ParsedTokenData> GetCurrentUserInfoAsync(CancellationToken cancellationToken = default);

    /// <summary>
    /// Validates whether a stored token exists and is not expired.
    /// </summary>
    /// <param name="cancellationToken">Token used to observe cancellation of the operation.</param>
    /// <returns>True when a token exists and is valid; otherwise false.</returns>
    Task<bool> ValidateTokenAsync(CancellationToken cancellationToken = default);
}
