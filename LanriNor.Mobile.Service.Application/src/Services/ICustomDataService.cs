/*
 * Handles custom data records: an OData listing, a deferred query for one record by number, and
 * create, update and delete from a DTO. Update takes the number separately, outside the DTO.
 */
using ErrorOr;
using Microsoft.AspNetCore.OData.Query;
using LanriNor.Mobile.Service.Application.Dtos.OData;
using LanriNor.Mobile.Shared.Domain.Dtos.CustomDataObjects;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Application.Services;

public interface ICustomDataService
{
    Task<ErrorOr<ODataResult>> GetAsync(
        ODataQueryOptions<CustomData> options,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Returns IQueryable rather than a loaded entity, so the query runs only when the caller
    /// enumerates it.
    /// </summary>
    IQueryable<CustomData> GetById(int nr);

    Task<ErrorOr<Created>> CreateAsync(
        CustomDataDto customDataDto,
        CancellationToken cancellationToken = default);

    Task<ErrorOr<Updated>> UpdateAsync(
        int nr,
        CustomDataDto customDataDto,
        CancellationToken cancellationToken = default);

    Task<ErrorOr<Deleted>> DeleteAsync(int nr, CancellationToken cancellationToken = default);
}
