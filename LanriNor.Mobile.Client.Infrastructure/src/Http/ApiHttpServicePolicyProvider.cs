/*
 * Reads retry settings once from options. From them it builds a Polly policy that retries
 * transient HTTP failures (HttpRequestException, 5xx and 408 responses) a fixed number of times
 * with a constant delay, writing each retry to the console.
 */
using Microsoft.Extensions.Options;
using Polly;
using Polly.Extensions.Http;
using System.Net.Http;
using LanriNor.Mobile.Client.Domain.Settings;
using LanriNor.Mobile.Client.Infrastructure.Http;

namespace LanriNor.Mobile.Client.Infrastructure.Http;

internal class ApiHttpServicePolicyProvider : IApiHttpServicePolicyProvider
{
    private readonly HttpRetryPolicySettings _options;

    public ApiHttpServicePolicyProvider(IOptions<HttpRetryPolicySettings> options)
    {
        _options = options.Value ?? throw new ArgumentNullException(nameof(options));
    }

    public IAsyncPolicy<HttpResponseMessage> CreateRetryOnErrorPolicy()
    {
        return HttpPolicyExtensions
             .HandleTransientHttpError()
             .WaitAndRetryAsync(_options.RetryCount,
                 _ => TimeSpan.FromMilliseconds(_options.WaitInMilliSecs),
                 (result, timespan, retryNo, context) =>
                 {
                     Console.WriteLine($"{context.OperationKey}: Retry number {retryNo} after {timespan.TotalMilliseconds}ms. Original status code: {result.Result?.StatusCode}");
                 });
    }
}
