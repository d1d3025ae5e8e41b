/*
 * Reads and maintains locations: OData listing, a single location loaded by id, create, update and
 * delete from a DTO or id, plus reading and replacing a location's image as raw bytes. Location
 * calls require a cancellation token, while the image calls make it optional.
 */
using ErrorOr;
using Microsoft.AspNetCore.OData.Query;
using LanriNor.Mobile.Service.Application.Dtos.OData;
using LanriNor.Mobile.Service.Application.Dtos.Process;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Application.Repositories;

public interface ILocationRepository
{
    ODataResult GetLocations(ODataQueryOptions<Location> options);

	Task<ErrorOr<Location>> GetLocationAsync(int id, CancellationToken cancellationToken);

	/// <summary>
	/// Success carries a nullable int, so a caller must handle a result without an id even when no
	/// error is reported.
	/// </summary>
	Task<ErrorOr<int?>> CreateLocationAsync(LocationDto location, CancellationToken cancellationToken);

	Task<ErrorOr<Success>> UpdateLocationAsync(LocationDto location, CancellationToken cancellationToken);

	Task<ErrorOr<Deleted>> DeleteLocationAsync(int id, CancellationToken cancellationToken);

    Task<ErrorOr<byte[]>> GetLocationImageAsync(int id, CancellationToken cancellationToken = default);

    /// <summary>
    /// Replaces the image with the whole byte array; there is no partial or streamed update.
    /// </summary>
    Task<ErrorOr<Success>> UpdateLocationImageAsync(int id, byte[] data, CancellationToken cancellationToken = default);
}
