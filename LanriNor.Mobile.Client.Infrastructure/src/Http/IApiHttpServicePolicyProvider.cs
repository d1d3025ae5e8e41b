using Polly;

using System.Net.Http;

namespace LanriNor.Mobile.Client.Infrastructure.Http;

/// <summary>
/// Defines a provider for creating policies that handle HTTP response errors for API HTTP services.
/// </summary>
public interface IApiHttpServicePolicyProvider
{
    /// <summary>
    /// Creates an asynchronous policy that retries failed HTTP responses and errors.
    /// </summary>
    /// <returns>An asynchronous policy for handling HTTP responses that may be transient faults and need to be retried.</returns>
    public IAsyncPolicy<HttpResponseMessage> CreateRetryOnErrorPolicy();
}
