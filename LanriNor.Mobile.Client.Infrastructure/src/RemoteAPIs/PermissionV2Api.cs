/*
 * Reads and writes permission DTOs on the server's v2 Permissions route. Reads carry a cacheId
 * query value that stays the same until its entry is removed. Writing, or calling InvalidateCache,
 * removes the entry, so the next read sends a new value.
 */
using ErrorOr;
using LanriNor.Mobile.Client.Application.Features.RemoteApis;
using LanriNor.Mobile.Client.Infrastructure.Http;
using LanriNor.Mobile.Shared.Domain.Dtos.Dashboard.V2;

namespace LanriNor.Mobile.Client.Infrastructure.RemoteAPIs
{
    /// <summary>
    /// API client for V2 permission operations.
    /// </summary>
    internal class PermissionV2Api : RemoteApiBase, IPermissionV2Api
    {
        private const string CacheKey = "PermissionV2Api_CacheId";
        private const string PermissionsControllerName = "Permissions";

        public PermissionV2Api(IApiHttpService apiHttpService) : base(apiHttpService)
        {
            // Replaces the v1 default, so GetUrl("Permissions") yields api/wt/v2/Permissions.
            DefaultApiPrefix = "api/wt/v2/";
        }

        /// <inheritdoc/>
        public void InvalidateCache()
        {
            InvalidateCacheEntry(CacheKey);
        }

        /// <inheritdoc/>
        public async Task<ErrorOr<IEnumerable<PermissionDto>?>> GetAsync(CancellationToken cancellationToken = default)
        {
            return await ApiHttpService.GetAsync<IEnumerable<PermissionDto>?>(
                GetUrl(PermissionsControllerName)
                    .AppendQueryParam(CacheQueryParamName, GetCacheEntry(CacheKey))
                    .ToUri(),
                cancellationToken);
        }

        /// <inheritdoc/>
        public async Task<ErrorOr<Success>> CreateOrUpdateAsync(PermissionDto permission, CancellationToken cancellationToken = default)
        {
            // The entry is dropped before the POST, so the next GetAsync sends a fresh cacheId
            // whether or not the write succeeds.
            InvalidateCacheEntry(CacheKey);
            return await ApiHttpService.PostAsync<PermissionDto>(GetUrl(PermissionsControllerName).ToUri(), permission, cancellationToken);
        }
    }
}
