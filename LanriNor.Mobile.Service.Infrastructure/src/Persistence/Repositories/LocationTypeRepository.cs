/*
 * Serves location types from the data context, either as the full untracked set shaped by OData
 * query options or as a query filtered to one LocationTypeId.
 */
using Microsoft.AspNetCore.OData.Query;
using Microsoft.EntityFrameworkCore;
using LanriNor.Mobile.Service.Application.Dtos.OData;
using LanriNor.Mobile.Service.Application.Repositories;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Infrastructure.Persistence.Repositories;

internal class LocationTypeRepository(WTDataDbContext wtDataContext) : ILocationTypeRepository
{
    private readonly WTDataDbContext _dbContext = wtDataContext;

    public ODataResult GetLocationTypes(ODataQueryOptions<LocationType> options) =>
        options
        .Query(_dbContext.LocationTypes.AsNoTracking());

    /// <summary>
    /// Unlike the list query, this one is not marked AsNoTracking, so the context tracks entities
    /// read through it; an unknown id gives an empty result.
    /// </summary>
    public IQueryable<LocationType> GetLocationType(int id) =>
        _dbContext.LocationTypes
        .Where(x => x.LocationTypeId == id);
}
