namespace LanriNor.Mobile.Client.Infrastructure.Http;

/// <summary>
/// Contains constants related to HTTP service configuration and management.
/// </summary>
/// <remarks>This class defines well-known service names used within the client application's HTTP
/// services. These constants can be used for service registration, lookup, and configuration throughout the
/// infrastructure.</remarks>
public static class ConstsHttpServicing
{
    /// <summary>
    /// Represents the name of the mobile API service when making http requests.
    /// </summary>
    public const string LANRINOR_MOBILE_SERVICE_API = "mobile-api";
}
