/*
 * Reads grid extension data from GridExtensionData/{gridId}: a GET returns the grid's
 * configuration, and a POST of foreign-key values returns the matching extension rows. No cache
 * parameter is added.
 */
namespace LanriNor.Mobile.Client.Infrastructure.RemoteAPIs;

using ErrorOr;
using LanriNor.Mobile.Client.Application.Features.RemoteApis;
using LanriNor.Mobile.Client.Application.Http.GridExtension;
using LanriNor.Mobile.Client.Infrastructure.Http;

/// <inheritdoc cref="IGridExtensionDataApi" />
internal class GridExtensionDataApi : RemoteApiBase, IGridExtensionDataApi
{
    private const string ControllerName = "GridExtensionData";

    public GridExtensionDataApi(IApiHttpService apiHttpService) : base(apiHttpService)
    {
    }

    public async Task<ErrorOr<GridExtensionEntryDto>> GetGridExtensionConfigAsync(
        string gridId,
        string? cultureName,
        CancellationToken cancellationToken = default)
    {
        var url = GetUrl(ControllerName).AppendPathSegments(gridId);
        // The cultureName parameter is left off entirely when it is null or empty, rather than
        // being sent blank.
        if (!string.IsNullOrEmpty(cultureName))
        {
            url = url.AppendQueryParam("cultureName", cultureName, false);
        }

        return await ApiHttpService.GetAsync<GridExtensionEntryDto>(url.ToUri(), cancellationToken);
    }

    public async Task<ErrorOr<IReadOnlyList<GridExtensionDataRowDto>>> GetExtensionDataAsync(
        string gridId,
        IReadOnlyList<int> foreignKeyValues,
        CancellationToken cancellationToken = default)
    {
        // The keys go in a POST body; the rows are read into a List because the return type is a
        // read-only list interface.
        var result = await ApiHttpService.PostAsync<IReadOnlyList<int>, List<GridExtensionDataRowDto>>(
            GetUrl(ControllerName).AppendPathSegments(gridId).ToUri(),
            foreignKeyValues,
            cancellationToken);

        // ErrorOr<List<...>> does not convert to ErrorOr<IReadOnlyList<...>>, so the errors and
        // the value are passed on separately through their implicit conversions.
        if (result.IsError)
        {
            return result.Errors;
        }

        return result.Value;
    }
}
