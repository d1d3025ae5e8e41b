/*
 * Declares create, read, update and delete access to custom data records, with OData reads, a
 * cache invalidation call, and retrieval of a record's PDF content as a stream.
 */
using ErrorOr;
using LanriNor.Mobile.Client.Application.Http.OData;
using LanriNor.Mobile.Shared.Domain.Dtos.CustomDataObjects;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Client.Application.Features.RemoteApis;

public interface ICustomDataApi
{
    void InvalidateCache();

    Task<ErrorOr<ODataResponse<CustomData>>> GetAsync(ODataRequest? request = null, CancellationToken cancellationToken = default);
    Task<ErrorOr<CustomData>> GetAsync(int id, ODataQueryRequest? request = null, CancellationToken cancellationToken = default);
    Task<ErrorOr<Created>> CreateAsync(CustomDataDto request, CancellationToken cancellationToken = default);
    /// <summary>
    /// Update and delete address a record by nr, while reads use id; both are integers.
    /// </summary>
    Task<ErrorOr<Updated>> UpdateAsync(int nr, CustomDataDto request, CancellationToken cancellationToken = default);
    Task<ErrorOr<Deleted>> DeleteAsync(int nr, CancellationToken cancellationToken = default);

    /// <summary>
    /// Unlike the CNC content call, isForDownload here defaults to false.
    /// </summary>
    Task<ErrorOr<Stream>> GetPdfFileContentAsync(int id, bool? isForDownload = false, CancellationToken cancellationToken = default);
}
