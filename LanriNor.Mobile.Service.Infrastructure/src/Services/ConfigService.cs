using ErrorOr;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.OData.Query;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Logging;
using LanriNor.Mobile.Service.Application.Dtos.OData;
using LanriNor.Mobile.Service.Application.Repositories;
using LanriNor.Mobile.Service.Application.Serialization;
using LanriNor.Mobile.Service.Application.Services;
using LanriNor.Mobile.Shared.Domain;
using LanriNor.Mobile.Shared.Domain.Entities.Data;
using LanriNor.Mobile.Shared.Domain.Entities.Web;

namespace LanriNor.Mobile.Service.Infrastructure.Services
{
    /// <summary>
    /// Settings service; all reads and writes share one cache key, so any save or delete expires
    /// every cached settings result.
    /// </summary>
    internal class ConfigService : ServiceBase, IConfigService
    {
        private readonly IConfigRepository _configRepository;
        private const string CACHE_KEY = "GetUserDatas";
        public ConfigService(ILogger<ConfigService> logger, IMemoryCache cache, IHttpContextAccessor httpContextAccessor, IJsonSerialization jsonSerialization, IConfigRepository configRepository) : base(logger, cache, httpContextAccessor, jsonSerialization)
        {
            _configRepository = configRepository;
        }

        ///<inheritdoc/>
        public async Task<ErrorOr<ODataResult>> GetAsync(ODataQueryOptions<UserData> options, CancellationToken cancellationToken = default)
        {
            // The last argument true is passed to GetOrCreateAsync; CustomDataService passes the
            // same flag for its OData listing.
            ErrorOr<ODataResult> result = await GetOrCreateAsync<CustomData, ODataResult>(CACHE_KEY, () =>
            {
                // Repository Get is synchronous, so it is wrapped in a finished Task.
                return Task.FromResult(_configRepository.Get(options).ToErrorOr());
            }, true);
            return result;
        }

        /// <inheritdoc/>
        public async Task<ErrorOr<string>> GetSystemConfigAsync(string key, CancellationToken cancellationToken = default)
        {
            // Extra key part "system" keeps system values apart from user values; the setting key
            // itself is also part of the cache key.
            ErrorOr<string> result = await GetOrCreateAsync<CustomData, string>(CACHE_KEY, () =>
            {
                return _configRepository.GetSystemConfigAsync(key, cancellationToken);
            }, "system", key);
            return result;
        }

        ///<inheritdoc/>
        public async Task<ErrorOr<string>> GetUserConfigAsync(string user, string key, CancellationToken cancellationToken = default)
        {
            // Adds "user" and the user name, so users do not share cached entries; as with system
            // settings, the setting key is also part of the cache key.
            ErrorOr<string> result = await GetOrCreateAsync<CustomData, string>(CACHE_KEY, () =>
            {
                return _configRepository.GetUserConfigAsync(user, key, cancellationToken);
            }, "user", user, key);
            return result;
        }

        /// <summary>
        /// Interface to save a system config
        /// </summary>
        /// <param name="user"></param>
        /// <param name="key"></param>
        /// <param name="data"></param>
        /// <param name="cancellationToken"></param>
        /// <returns>Created)
        public async Task<ErrorOr<Created>> SaveSystemConfigAsync(string user, string key, string data, CancellationToken cancellationToken = default)
        {
            // The save is keyed on CustomData, which matches the type used by the reads above, so
            // their cached entries are expired.
            ErrorOr<Created> result = await ExpireAsync<CustomData, Created>(() => { return _configRepository.SaveSystemConfigAsync(user, key, data, cancellationToken); });
            return result;
        }

        /// <summary>
        /// Interface to save a user config
        /// </summary>
        /// <param name="user"></param>
        /// <param name="key"></param>
        /// <param name="data"></param>
        /// <param name="cancellationToken"></param>
        /// <returns>Created)
        public async Task<ErrorOr<Created>> SaveUserConfigAsync(string user, string key, string data, CancellationToken cancellationToken = default)
        {
            ErrorOr<Created> result = await ExpireAsync<CustomData, Created>(() => { return _configRepository.SaveUserConfigAsync(user, key, data, cancellationToken); });
            return result;
        }

        /// <summary>
        /// Interface to delete a config
        /// </summary>
        /// <param name="id"></param>
        /// <param name="cancellationToken"></param>
        /// <returns>Deleted</returns>
        public async Task<ErrorOr<Deleted>> DeleteConfigAsync(int id, CancellationToken cancellationToken = default)
        {
            // Two overloads delete by numeric id or by key; both expire the cache in the same way.
            return await ExpireAsync<CustomData, Deleted>(() => { return _configRepository.DeleteConfigAsync(id, cancellationToken); });
        }

        /// <summary>
        /// Interface to delete a config
        /// </summary>
        /// <param name="key"></param>
        /// <param name="cancellationToken"></param>
        /// <returns>Deleted</returns>
        public async Task<ErrorOr<Deleted>> DeleteConfigAsync(string key, CancellationToken cancellationToken = default)
        {
            return await ExpireAsync<CustomData, Deleted>(() => { return _configRepository.DeleteConfigAsync(key, cancellationToken); });
        }
    }
}
