/*
 * Wraps the server's endpoints for class groups, parts, tools, tool lists, tool parts and tool
 * list items as typed async calls that return ErrorOr results rather than throwing. Each call
 * builds a URL with Flurl from GetUrl and a controller name, then adds any id segment and OData
 * options, and hands it to ApiHttpService for a GET, POST, PUT or DELETE. Most reads also append a
 * cache query parameter whose value comes from GetCacheEntry for one of four cache ids, and the
 * Invalidate methods pass those same ids to InvalidateCacheEntry. The create, update and delete
 * calls here never touch a cache id themselves, so invalidation is left to the caller. Image reads
 * download a stream and return its bytes as a Base64 string.
 */
using Flurl;
using LanriNor.Mobile.Client.Application.Features.RemoteApis;
using LanriNor.Mobile.Client.Application.Http.OData;
using LanriNor.Mobile.Client.Application.Http.Tools;
using LanriNor.Mobile.Client.Infrastructure.Extensions;
using LanriNor.Mobile.Client.Infrastructure.Http;
using LanriNor.Mobile.Shared.Domain.Dtos.Classes;
using LanriNor.Mobile.Shared.Domain.Dtos.ToolList;
using LanriNor.Mobile.Shared.Domain.Entities.Data;
using ErrorOr;

namespace LanriNor.Mobile.Client.Infrastructure.RemoteAPIs;

/// <summary>
/// Holds no state of its own besides the service given to the base constructor: the rest is
/// constants and static cache ids, so every instance shares the same cache ids.
/// </summary>
internal class ToolsApi : RemoteApiBase, IToolsApi
{
    /// <summary>
    /// Each controller name is passed to GetUrl, and further segments are appended to its result;
    /// for example, DeleteClassGroup1Async(7) appends "7" to the URL for ClassGroups1s, and
    /// AddToolToListAsync appends "addTool" to the one for ToolLists.
    /// </summary>
    private const string ClassGroups1sControllerName = "ClassGroups1s";
    private const string ClassGroups2sControllerName = "ClassGroups2s";
    private const string ClassGroups3sControllerName = "ClassGroups3s";
    private const string PartsControllerName = "Parts";
    private const string ToolsControllerName = "Tools";
    private const string ToolListsControllerName = "ToolLists";
    private const string ToolPartsControllerName = "ToolParts";
    private const string ToolListItemsControllerName = "ToolListItems";
    /// <summary>
    /// Segments placed after an id: GetToolPicAsync(5) asks for Tools/5/Image, and
    /// GetPartInfoLink1ImageAsync(5) asks for Parts/5/InfoLink1Image. The two other image segments,
    /// MaskSubPic and InfoLinkImage, are written inline in their methods.
    /// </summary>
    private const string ImageSegment = "Image";
    private const string InfoLink1ImageSegment = "InfoLink1Image";

    /// <summary>
    /// Keys passed to GetCacheEntry when building read URLs and to InvalidateCacheEntry by the
    /// Invalidate methods. This one is used by all three class-group levels, so a single
    /// InvalidateClassGroupsCache call covers reads of ClassGroups1s, ClassGroups2s and
    /// ClassGroups3s alike.
    /// </summary>
    private static string ClassGroupsCacheId = "ToolsApi_ClassGroupsCacheId";
    /// <summary>
    /// Used by the Parts list, single-part and part picture reads, and also by GetToolPartsAsync,
    /// so InvalidatePartsCache reaches tool parts too.
    /// </summary>
    private static string PartsCacheId = "ToolsApi_PartsCacheId";
    /// <summary>
    /// Used by the Tools list, GetToolByIdAsync and GetToolPicAsync; the tool info link image read
    /// does not use it.
    /// </summary>
    private static string ToolsCacheId = "ToolsApi_GlobalToolsCacheId";
    /// <summary>
    /// Shared by the ToolLists list read and the ToolListItems read, so InvalidateToolListCache
    /// covers both.
    /// </summary>
    private static string ToolListCacheId = "ToolsApi_GlobalToolListCacheId";

    public ToolsApi(IApiHttpService apiHttpService)
        : base(apiHttpService)
    {
    }

    /// <inheritdoc/>
    public void InvalidateClassGroupsCache()
        => InvalidateCacheEntry(ClassGroupsCacheId);

    /// <inheritdoc/>
    public void InvalidatePartsCache()
        => InvalidateCacheEntry(PartsCacheId);

    /// <inheritdoc/>
    public void InvalidateToolsCache()
        => InvalidateCacheEntry(ToolsCacheId);

    /// <inheritdoc/>
    public void InvalidateToolListCache()
        => InvalidateCacheEntry(ToolListCacheId);

    // --- ClassGroups1 ---
    /// <inheritdoc/>
    public async Task<ErrorOr<ODataResponse<ClassGroups1>>> GetClassGroups1sAsync(ODataRequest? request = null, CancellationToken cancellationToken = default)
        => await ApiHttpService.GetAsync<ODataResponse<ClassGroups1>>(
            GetUrl(ClassGroups1sControllerName)
                .AddOData(request)
                .AppendQueryParam(CacheQueryParamName, GetCacheEntry(ClassGroupsCacheId))
                .ToUri(), cancellationToken);

    /// <inheritdoc/>
    public async Task<ErrorOr<Created>> CreateClassGroup1Async(ClassGroups1Dto classGroups1Dto, CancellationToken cancellationToken = default)
        => await ApiHttpService.PostAsync<ClassGroups1Dto, Created>(
            GetUrl(ClassGroups1sControllerName).ToUri(), classGroups1Dto, cancellationToken);

    /// <inheritdoc/>
    public async Task<ErrorOr<Updated>> UpdateClassGroup1Async(ClassGroups1Dto classGroups1Dto, CancellationToken cancellationToken = default)
        => await ApiHttpService.PutAsync<ClassGroups1Dto, Updated>(
            GetUrl(ClassGroups1sControllerName).ToUri(), classGroups1Dto, cancellationToken);

    /// <inheritdoc/>
    public async Task<ErrorOr<Deleted>> DeleteClassGroup1Async(int nr, CancellationToken cancellationToken = default)
        => await ApiHttpService.DeleteAsync<Deleted>(
            GetUrl(ClassGroups1sControllerName).AppendPathSegment(nr, fullyEncode: false).ToUri(),
            cancellationToken);

    // --- ClassGroups2 ---
    /// <inheritdoc/>
    public async Task<ErrorOr<ODataResponse<ClassGroups2>>> GetClassGroups2sAsync(ODataRequest? request = null, CancellationToken cancellationToken = default)
        => await ApiHttpService.GetAsync<ODataResponse<ClassGroups2>>(
            GetUrl(ClassGroups2sControllerName)
                .AddOData(request)
                .AppendQueryParam(CacheQueryParamName, GetCacheEntry(ClassGroupsCacheId))
                .ToUri(), cancellationToken);

    /// <inheritdoc/>
    public async Task<ErrorOr<Created>> CreateClassGroup2Async(ClassGroups2Dto classGroups2Dto, CancellationToken cancellationToken = default)
        => await ApiHttpService.PostAsync<ClassGroups2Dto, Created>(
            GetUrl(ClassGroups2sControllerName).ToUri(), classGroups2Dto, cancellationToken);

    /// <inheritdoc/>
    public async Task<ErrorOr<Updated>> UpdateClassGroup2Async(ClassGroups2Dto classGroups2Dto, CancellationToken cancellationToken = default)
        => await ApiHttpService.PutAsync<ClassGroups2Dto, Updated>(
            GetUrl(ClassGroups2sControllerName).ToUri(), classGroups2Dto, cancellationToken);

    /// <inheritdoc/>
    public async Task<ErrorOr<Deleted>> DeleteClassGroup2Async(int nr, CancellationToken cancellationToken = default)
        => await ApiHttpService.DeleteAsync<Deleted>(
            GetUrl(ClassGroups2sControllerName).AppendPathSegment(nr, fullyEncode: false).ToUri(),
            cancellationToken);

    // --- ClassGroups3 ---
    /// <inheritdoc/>
    public async Task<ErrorOr<ODataResponse<Class>>> GetClassGroups3sAsync(ODataRequest? request = null, CancellationToken cancellationToken = default)
        => await ApiHttpService.GetAsync<ODataResponse<Class>>(
            GetUrl(ClassGroups3sControllerName)
                .AddOData(request)
                .AppendQueryParam(CacheQueryParamName, GetCacheEntry(ClassGroupsCacheId))
                .ToUri(), cancellationToken);

    /// <inheritdoc/>
    public async Task<ErrorOr<Created>> CreateClassGroup3Async(ClassDto classDto, CancellationToken cancellationToken = default)
        => await ApiHttpService.PostAsync<ClassDto, Created>(
            GetUrl(ClassGroups3sControllerName).ToUri(), classDto, cancellationToken);

    /// <inheritdoc/>
    public async Task<ErrorOr<Updated>> UpdateClassGroup3Async(ClassDto classDto, CancellationToken cancellationToken = default)
        => await ApiHttpService.PutAsync<ClassDto, Updated>(
            GetUrl(ClassGroups3sControllerName).ToUri(), classDto, cancellationToken);

    /// <inheritdoc/>
    public async Task<ErrorOr<Deleted>> DeleteClassGroup3Async(int nr, CancellationToken cancellationToken = default)
        => await ApiHttpService.DeleteAsync<Deleted>(
            GetUrl(ClassGroups3sControllerName).AppendPathSegment(nr, fullyEncode: false).ToUri(),
            cancellationToken);

    // --- Parts ---
    /// <inheritdoc/>
    public async Task<ErrorOr<ODataResponse<Part>>> GetPartsAsync(ODataRequest? request = null, CancellationToken cancellationToken = default)
        => await ApiHttpService.GetAsync<ODataResponse<Part>>(
            GetUrl(PartsControllerName)
                .AddOData(request)
                .AppendQueryParam(CacheQueryParamName, GetCacheEntry(PartsCacheId))
                .ToUri(), cancellationToken);

    /// <inheritdoc/>
    public async Task<ErrorOr<Part>> GetPartsAsync(int id, ODataQueryRequest? request = null, CancellationToken cancellationToken = default)
        => await ApiHttpService.GetAsync<Part>(
            GetUrl(PartsControllerName)
                .AppendPathSegment(id, fullyEncode: false)
                .AddOData(request)
                .AppendQueryParam(CacheQueryParamName, GetCacheEntry(PartsCacheId))
                .ToUri(), cancellationToken);

    /// <inheritdoc/>
    public async Task<ErrorOr<string>> GetPartPicAsync(int id, ToolImageRequest? request = null, CancellationToken cancellationToken = default)
    {
        // Builds Parts/{id}/Image, then adds the image options from request, then the cache
        // parameter for PartsCacheId, so the picture URL carries the same cache value as the other
        // part reads.
        var imageResult = await ApiHttpService.GetAsync<Stream>(
            GetUrl(PartsControllerName)
                .AppendPathSegments(id, ImageSegment)
                .AppendImageQueryUriString(request)
                .AppendQueryParam(CacheQueryParamName, GetCacheEntry(PartsCacheId))
                .ToUri(), cancellationToken);

        // On failure the stream is never touched; the errors from ApiHttpService are passed
        // straight back.
        if (imageResult.IsError)
        {
            // The error list converts implicitly to ErrorOr<string>, so the caller receives the
            // same errors the HTTP call produced.
            return imageResult.Errors;
        }

        // The cast assumes the service hands back a MemoryStream for a Stream result; any other
        // Stream type makes it throw InvalidCastException instead of returning an error. ToArray
        // copies the whole buffer whatever the Position, and Base64 turns each 3 bytes into 4
        // characters, so a 4-byte body becomes 8 characters with padding. The using disposes the
        // stream once the string is built.
        using var stream = (MemoryStream)imageResult.Value;
        return Convert.ToBase64String(stream.ToArray());
    }

    /// <inheritdoc/>
    public async Task<ErrorOr<string>> GetPartInfoLink1ImageAsync(int id, CancellationToken cancellationToken = default)
    {
        // Unlike GetPartPicAsync, no image options and no cache parameter are added, so the URL is
        // only Parts/{id}/InfoLink1Image and stays the same whatever GetCacheEntry returns for
        // PartsCacheId.
        var imageResult = await ApiHttpService.GetAsync<Stream>(
            GetUrl(PartsControllerName)
                .AppendPathSegments(id, InfoLink1ImageSegment)
                .ToUri(), cancellationToken);

        // A failed download returns before the cast, so the MemoryStream cast below is reached
        // only with a successful value.
        if (imageResult.IsError)
        {
            return imageResult.Errors;
        }

        // Same conversion as the part picture: the cast expects a MemoryStream, and the whole
        // buffer is returned as Base64 text.
        using var stream = (MemoryStream)imageResult.Value;
        return Convert.ToBase64String(stream.ToArray());
    }

    /// <inheritdoc/>
    public async Task<ErrorOr<string>> GetPartMaskSubPicAsync(int id, CancellationToken cancellationToken = default)
    {
        // The MaskSubPic segment is written inline rather than as a constant, and like the info
        // link image this read has no options and no cache parameter.
        var imageResult = await ApiHttpService.GetAsync<Stream>(
            GetUrl(PartsControllerName)
                .AppendPathSegments(id, "MaskSubPic")
                .ToUri(), cancellationToken);

        // Errors pass through unchanged, so callers can tell a failed download from an empty
        // image.
        if (imageResult.IsError)
        {
            return imageResult.Errors;
        }

        // The stream is disposed by the using after ToArray has copied its bytes, so the returned
        // string does not depend on the stream staying open.
        using var stream = (MemoryStream)imageResult.Value;
        return Convert.ToBase64String(stream.ToArray());
    }

    // --- Tools ---
    /// <inheritdoc/>
    public async Task<ErrorOr<ODataResponse<Tool>>> GetToolsAsync(ODataRequest? request = null, CancellationToken cancellationToken = default)
        => await ApiHttpService.GetAsync<ODataResponse<Tool>>(
            GetUrl(ToolsControllerName)
                .AddOData(request)
                .AppendQueryParam(CacheQueryParamName, GetCacheEntry(ToolsCacheId))
                .ToUri(), cancellationToken);

    /// <inheritdoc/>
    public async Task<ErrorOr<Tool>> GetToolByIdAsync(int id, ODataQueryRequest? request = null, CancellationToken cancellationToken = default)
        => await ApiHttpService.GetAsync<Tool>(
            GetUrl(ToolsControllerName)
                .AppendPathSegment(id, fullyEncode: false)
                .AddOData(request)
                .AppendQueryParam(CacheQueryParamName, GetCacheEntry(ToolsCacheId))
                .ToUri(), cancellationToken);

    /// <inheritdoc/>
    public async Task<ErrorOr<string>> GetToolPicAsync(int id, ToolImageRequest? request = null, CancellationToken cancellationToken = default)
    {
        // Mirrors GetPartPicAsync against the Tools controller: Tools/{id}/Image with options from
        // request and the cache parameter for ToolsCacheId, so InvalidateToolsCache affects this
        // URL as well as the list and by-id reads.
        var imageResult = await ApiHttpService.GetAsync<Stream>(
            GetUrl(ToolsControllerName)
                .AppendPathSegments(id, ImageSegment)
                .AppendImageQueryUriString(request)
                .AppendQueryParam(CacheQueryParamName, GetCacheEntry(ToolsCacheId))
                .ToUri(), cancellationToken);

        // Returning here skips the stream entirely; only a successful result is cast and encoded.
        if (imageResult.IsError)
        {
            return imageResult.Errors;
        }

        // The same MemoryStream cast applies; any other stream type would throw here rather than
        // come back as an ErrorOr error.
        using var stream = (MemoryStream)imageResult.Value;
        return Convert.ToBase64String(stream.ToArray());
    }

    /// <inheritdoc/>
    public async Task<ErrorOr<string>> GetToolInfoLink1ImageAsync(int id, CancellationToken cancellationToken = default)
    {
        // No cache parameter and no options here, so the request URL is fixed for a given id:
        // Tools/{id}/InfoLink1Image.
        var imageResult = await ApiHttpService.GetAsync<Stream>(
            GetUrl(ToolsControllerName)
                .AppendPathSegments(id, InfoLink1ImageSegment)
                .ToUri(), cancellationToken);

        // The HTTP errors are handed back as they are, with no error of its own added.
        if (imageResult.IsError)
        {
            return imageResult.Errors;
        }

        // Encodes the full buffer, so the caller gets the whole image as one Base64 string.
        using var stream = (MemoryStream)imageResult.Value;
        return Convert.ToBase64String(stream.ToArray());
    }

    // --- ToolLists ---
    public async Task<ErrorOr<ODataResponse<ToolLists>>> GetToolListsAsync(ODataRequest? request = null, CancellationToken cancellationToken = default)
        => await ApiHttpService.GetAsync<ODataResponse<ToolLists>>(
            GetUrl(ToolListsControllerName)
                .AddOData(request)
                .AppendQueryParam(CacheQueryParamName, GetCacheEntry(ToolListCacheId))
                .ToUri(), cancellationToken);

    /// <summary>
    /// Unlike most members, this carries no inheritdoc. It is the only image read on ToolLists; it
    /// uses the segment InfoLinkImage, without the 1 used for parts and tools, and adds neither
    /// options nor the ToolListCacheId parameter.
    /// </summary>
    public async Task<ErrorOr<string>> GetToolListInfoLinkImageAsync(int id, CancellationToken cancellationToken = default)
    {
        // The URL is simply ToolLists/{id}/InfoLinkImage, built on one line.
        var imageResult = await ApiHttpService.GetAsync<Stream>(
            GetUrl(ToolListsControllerName).AppendPathSegments(id, "InfoLinkImage").ToUri(), cancellationToken);

        // On failure no stream exists to cast, so the method returns the errors before reaching
        // the conversion.
        if (imageResult.IsError)
        {
            return imageResult.Errors;
        }

        // Same conversion as the other image reads: a MemoryStream is expected, and its full
        // contents come back as Base64 text.
        using var stream = (MemoryStream)imageResult.Value;
        return Convert.ToBase64String(stream.ToArray());
    }

    /// <inheritdoc/>
    public async Task<ErrorOr<Created>> CreateToolListAsync(CreateToolListDto dto, CancellationToken cancellationToken = default)
        => await ApiHttpService.PostAsync<CreateToolListDto, Created>(
            GetUrl(ToolListsControllerName).ToUri(), dto, cancellationToken);

    /// <inheritdoc/>
    public async Task<ErrorOr<Created>> AddToolToListAsync(AddToolToListDto dto, CancellationToken cancellationToken = default)
        => await ApiHttpService.PostAsync<AddToolToListDto, Created>(
            GetUrl(ToolListsControllerName).AppendPathSegment("addTool", fullyEncode: false).ToUri(), dto, cancellationToken);

    /// <inheritdoc/>
    public async Task<ErrorOr<Created>> AddComponentToListAsync(AddComponentToListDto dto, CancellationToken cancellationToken = default)
        => await ApiHttpService.PostAsync<AddComponentToListDto, Created>(
            GetUrl(ToolListsControllerName).AppendPathSegment("addComponent", fullyEncode: false).ToUri(), dto, cancellationToken);

    /// <inheritdoc/>
    public async Task<ErrorOr<Updated>> UpdateToolListItemAsync(UpdateToolListItemDto dto, CancellationToken cancellationToken = default)
        => await ApiHttpService.PutAsync<UpdateToolListItemDto, Updated>(
            GetUrl(ToolListsControllerName).AppendPathSegment("item", fullyEncode: false).ToUri(), dto, cancellationToken);

    // --- ToolParts ---
    /// <inheritdoc/>
    public async Task<ErrorOr<ODataResponse<ToolPart>>> GetToolPartsAsync(ODataRequest? request = null, CancellationToken cancellationToken = default)
        => await ApiHttpService.GetAsync<ODataResponse<ToolPart>>(
            GetUrl(ToolPartsControllerName)
                .AddOData(request)
                .AppendQueryParam(CacheQueryParamName, GetCacheEntry(PartsCacheId))
                .ToUri(), cancellationToken);

    // --- ToolListItems ---
    /// <inheritdoc/>
    public async Task<ErrorOr<ODataResponse<ToolList>>> GetToolListItemsAsync(ODataRequest? request = null, CancellationToken cancellationToken = default)
        => await ApiHttpService.GetAsync<ODataResponse<ToolList>>(
            GetUrl(ToolListItemsControllerName)
                .AddOData(request)
                .AppendQueryParam(CacheQueryParamName, GetCacheEntry(ToolListCacheId))
                .ToUri(), cancellationToken);
}
