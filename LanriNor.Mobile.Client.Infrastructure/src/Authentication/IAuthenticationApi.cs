using ErrorOr;

namespace LanriNor.Mobile.Client.Infrastructure.Authentication;

/// <summary>
/// Exposes endpoints of API responsible for authentication.
/// </summary>
/// <remarks>
/// This common abstraction provides authentication operations using JWT tokens issued by the server.
/// </remarks>
public interface IAuthenticationApi
    : IDisposable
{
    /// <summary>
    /// Requests an authentication token for the specified user credentials.
    /// </summary>
    /// <param name="userName">The user's username.</param>
    /// <param name="password">The user's plain password.</param>
    /// <param name="cancellationToken">Token used to observe operation cancellation.</param>
    /// <returns>Generated authentication token.</returns>
    Task<ErrorOr<string>> GetTokenAsync(string userName, string password, CancellationToken cancellationToken = default);

    /// <summary>
    /// Requests an authentication token using Windows Authentication (Negotiate).
    /// </summary>
    /// <remarks>
    /// This method allows authenticating a user using their current Windows credentials
    /// without requiring an explicit username/password pair from the caller.
    ///
    /// Requirements:
    /// - The API endpoint must support Negotiate / Windows authentication (e.g. Kerberos).
    /// - The client environment must provide the authenticated Windows identity (typically when
    ///   calling from a machine joined to the domain or by configuring the underlying HTTP client
    ///   to use default Negotiate credentials when supported by the environment).
    ///
    /// Availability and browser limitations:
    /// - This method works in environments where an underlying HTTP client can acquire and
    ///   forward Windows credentials (for example .NET-based HttpClient on a Windows machine).
    /// - Browser-hosted clients (Blazor WebAssembly) cannot provide manual Negotiate credentials
    ///   from .NET code; therefore the method will not succeed when invoked from a standard
    ///   Blazor WebAssembly in a modern browser. Calling it from a browser host will normally
    ///   return an error indicating Windows authentication is unavailable.
    ///
    /// Error handling:
    /// - If Windows authentication is not available at runtime, the call returns an Error
    ///   instance with the operation as the error source (for example, Errors.General.Operation).
    ///   Callers should detect this case and fall back to the username/password
    /// <see cref="GetTokenAsync(string, string, CancellationToken)"/>
    /// method or prompt the user for explicit credentials when appropriate.
    ///
    /// Throws:
    /// - OperationCanceledException if the operation is cancelled via <paramref name="cancellationToken"/>.
    /// </remarks>
    /// <param name="cancellationToken">Token used to observe operation cancellation.</param>
    /// <returns>
    /// When successful returns the generated JWT token string. When Windows authentication is not
    /// available or the server denies the request, returns an Error.
    /// </returns>
    Task<ErrorOr<string>> GetTokenByWindowsAsync(CancellationToken cancellationToken = default);

}
