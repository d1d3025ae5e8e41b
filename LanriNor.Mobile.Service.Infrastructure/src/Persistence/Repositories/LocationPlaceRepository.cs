/*
 * Serves location places read-only from the data context, either as the full untracked set shaped
 * by OData query options or as a query filtered to a single Id.
 */
using Microsoft.AspNetCore.OData.Query;
using Microsoft.EntityFrameworkCore;
using LanriNor.Mobile.Service.Application.Dtos.OData;
using LanriNor.Mobile.Service.Application.Repositories;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Infrastructure.Persistence.Repositories;

internal class LocationPlaceRepository(WTDataDbContext wtDataContext) : ILocationPlaceRepository
{
    private readonly WTDataDbContext _dbContext = wtDataContext;

    public ODataResult GetLocationPlaces(ODataQueryOptions<LocationPlace> options) =>
        options
        .Query(_dbContext.LocationPlaces.AsNoTracking());

    /// <summary>
    /// Nothing runs until the caller enumerates this query, and an unknown id gives an empty result
    /// rather than an error.
    /// </summary>
    public IQueryable<LocationPlace> GetLocationPlace(int id) =>
        _dbContext.LocationPlaces
        .AsNoTracking()
        .Where(x => x.Id == id);
}
