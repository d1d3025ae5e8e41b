using LanriNor.Mobile.Client.Infrastructure.Http;

namespace LanriNor.Mobile.Client.Infrastructure.RemoteAPIs
{
    /// <summary>
    /// Base class for remote API services that provides HTTP request capabilities and URI construction functionality.
    /// This abstract class serves as the foundation for all remote API implementations, offering common HTTP operations
    /// and URL building capabilities for API controllers.
    /// </summary>
    /// <param name="apiHttpService">
    /// The API HTTP service used for executing HTTP requests to remote endpoints.
    /// This service handles the underlying HTTP communication, authentication, and response processing.
    /// </param>
    /// <exception cref="ArgumentNullException">
    /// Thrown when <paramref name="apiHttpService"/> is null.
    /// </exception>
    internal abstract class RemoteApiBase(IApiHttpService apiHttpService)
    {
        /// <summary>
        /// The API HTTP service instance used for making HTTP requests to remote endpoints.
        /// Provides access to HTTP operations including GET, POST, PUT, and DELETE requests.
        /// </summary>
        protected readonly IApiHttpService ApiHttpService = apiHttpService ?? throw new ArgumentNullException(nameof(apiHttpService));

        /// <summary>
        /// The query parameter name used for cache busting in API requests.
        /// </summary>
        protected const string CacheQueryParamName = "cacheId";

        /// <summary>
        /// Tracks known cache entries with their timestamps.
        /// Exposed as a dictionary so derived classes can reuse a consistent cache version
        /// for a specific resource (e.g., jobs, locations, duplos).
        /// </summary>
        protected static readonly Dictionary<string, long> KnownCacheEntries = [];

        /// <summary>
        /// The base API path prefix that will be prepended to all controller routes.
        /// By default, this is set to "api/wt/v1/" but can be overridden by derived classes
        /// to target different API versions or endpoints.
        /// </summary>
        protected string DefaultApiPrefix = "api/wt/v1/";

        /// <summary>
        /// Lazily starts a version when a key is first read. Example: a first read at 1700000000000
        /// ms returns that value, and every later read returns it too until the key is removed.
        /// </summary>
        protected static long GetCacheEntry(string cacheKey)
        {
            // The dictionary is static and not synchronized, so its entries are shared by every
            // instance and derived type in the process.
            if (KnownCacheEntries.TryGetValue(cacheKey, out var existing))
            {
                return existing;
            }

            // Millisecond resolution means an invalidation followed by a read in the same
            // millisecond as the old value would reproduce the old version.
            var value = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            KnownCacheEntries[cacheKey] = value;
            return value;
        }

        /// <summary>
        /// Removing a key that is missing does nothing, so invalidating twice is harmless.
        /// </summary>
        protected static void InvalidateCacheEntry(string cacheKey)
        {
            KnownCacheEntries.Remove(cacheKey);
        }

        /// <summary>
        /// Builds a URI for the specified controller using the configured API prefix.
        /// This method constructs the complete API endpoint URI by combining the API prefix
        /// with the controller name.
        /// </summary>
        /// <param name="controllerName">
        /// The name of the API controller to build the URI for. If null or empty,
        /// only the API prefix will be included in the returned URI.
        /// </param>
        /// <returns>
        /// A relative <see cref="Uri"/> that points to the specified controller endpoint.
        /// The URI is constructed by combining the <see cref="DefaultApiPrefix"/> with the controller name.
        /// </returns>
        /// <example>
        /// <code>
        /// // With DefaultApiPrefix = "api/wt/v2/"
        /// var uri = GetUri("Users"); // Returns: "api/wt/v2/Users"
        /// var apiRoot = GetUri();    // Returns: "api/wt/v2/"
        /// </code>
        /// </example>
        protected virtual Uri GetUri(string? controllerName = null)
        {
            // Plain concatenation, so the prefix must end in "/" for the controller name to form
            // its own segment; a null name yields only the prefix.
            return new Uri(DefaultApiPrefix + controllerName, UriKind.Relative);
        }


        /// <summary>
        /// Same composition as GetUri, wrapped in a Flurl Url so that path segments and query
        /// parameters can be chained onto it.
        /// </summary>
        protected virtual Flurl.Url GetUrl(string? controllerName = null)
        {
            return new Flurl.Url(new Uri(DefaultApiPrefix + controllerName, UriKind.Relative));
        }
    }
}
