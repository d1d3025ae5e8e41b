/*
 * Wraps the server's CustomData controller as typed HTTP calls that return ErrorOr results instead
 * of throwing. Reads (an OData-filtered list, a single item by id, and a PDF stream) add a cache
 * query parameter whose value comes from GetCacheEntry(CacheKey). Create, update and delete call
 * InvalidateCacheEntry on that same key before sending, and InvalidateCache exposes the same step
 * to callers. The invalidation runs before the request is awaited, so it happens even when the
 * request later fails or is cancelled.
 */
namespace LanriNor.Mobile.Client.Infrastructure.RemoteAPIs;

using System.IO;
using ErrorOr;
using LanriNor.Mobile.Client.Application.Features.RemoteApis;
using LanriNor.Mobile.Client.Application.Http.OData;
using LanriNor.Mobile.Client.Infrastructure.Extensions;
using LanriNor.Mobile.Client.Infrastructure.Http;
using LanriNor.Mobile.Shared.Domain.Dtos.CustomDataObjects;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

/// <inheritdoc />
internal class CustomDataApi : RemoteApiBase, ICustomDataApi
{
    /// <summary>
    /// One key shared by every method here: reads put its entry into the URL, and writes invalidate
    /// it.
    /// </summary>
    private const string CacheKey = "CustomDataApi_CacheId";
    private const string CustomDataControllerName = "CustomData";

    public CustomDataApi(IApiHttpService apiHttpService) : base(apiHttpService)
    {
    }

    /// <summary>
    /// Lets callers invalidate the same entry that the writes invalidate without sending any
    /// request.
    /// </summary>
    public void InvalidateCache()
    {
        InvalidateCacheEntry(CacheKey);
    }

    public async Task<ErrorOr<ODataResponse<CustomData>>> GetAsync(ODataRequest? request = null, CancellationToken cancellationToken = default)
    {
        // The OData options are appended before the cache parameter, so both end up in one query
        // string on the CustomData collection URL.
        return await ApiHttpService.GetAsync<ODataResponse<CustomData>>(
            GetUrl(CustomDataControllerName).AddOData(request)
                .AppendQueryParam(CacheQueryParamName, GetCacheEntry(CacheKey))
                .ToUri(),
            cancellationToken
        );
    }

    /// <summary>
    /// Builds CustomData/{id}, then adds the OData query options and the cache parameter; for
    /// example, id 7 targets .../CustomData/7.
    /// </summary>
    public async Task<ErrorOr<CustomData>> GetAsync(int id, ODataQueryRequest? request = null, CancellationToken cancellationToken = default)
    {
        return await ApiHttpService.GetAsync<CustomData>(
            GetUrl(CustomDataControllerName).AppendPathSegment(id).AddOData(request)
                .AppendQueryParam(CacheQueryParamName, GetCacheEntry(CacheKey))
                .ToUri(),
            cancellationToken
        );
    }

    public async Task<ErrorOr<Created>> CreateAsync(CustomDataDto request, CancellationToken cancellationToken = default)
    {
        InvalidateCacheEntry(CacheKey);

        return await ApiHttpService.PostAsync<CustomDataDto, Created>(
            GetUrl(CustomDataControllerName).ToUri(),
            request,
            cancellationToken
        );
    }

    public async Task<ErrorOr<Updated>> UpdateAsync(int nr, CustomDataDto request, CancellationToken cancellationToken = default)
    {
        // Update and delete address the item by number in the path, for example CustomData/7, and
        // invalidate before the request is sent.
        InvalidateCacheEntry(CacheKey);

        return await ApiHttpService.PutAsync<CustomDataDto, Updated>(
            GetUrl(CustomDataControllerName).AppendPathSegment(nr).ToUri(),
            request,
            cancellationToken
        );
    }

    public async Task<ErrorOr<Deleted>> DeleteAsync(int nr, CancellationToken cancellationToken = default)
    {
        InvalidateCacheEntry(CacheKey);

        return await ApiHttpService.DeleteAsync<Deleted>(
            GetUrl(CustomDataControllerName).AppendPathSegment(nr).ToUri(),
            cancellationToken
        );
    }

    /// <summary>
    /// Requests CustomData/{id}/Pdf with isForDownload as a query parameter and the same cache
    /// parameter as the other reads; the response body comes back as a Stream.
    /// </summary>
    public async Task<ErrorOr<Stream>> GetPdfFileContentAsync(int id, bool? isForDownload = false, CancellationToken cancellationToken = default)
    {
        return await ApiHttpService.GetAsync<Stream>(
            GetUrl(CustomDataControllerName).AppendPathSegment($"{id}/Pdf")
                .AppendQueryParam("isForDownload", isForDownload)
                .AppendQueryParam(CacheQueryParamName, GetCacheEntry(CacheKey))
                .ToUri(),
            cancellationToken
        );
    }
}
