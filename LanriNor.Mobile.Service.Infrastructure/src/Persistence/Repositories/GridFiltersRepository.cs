/*
 * Hands out the Filters set of the WTData context as an untracked query, so the caller composes
 * the filtering and decides when it runs.
 */
using Microsoft.EntityFrameworkCore;
using LanriNor.Mobile.Service.Application.Repositories;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Infrastructure.Persistence.Repositories;

internal class GridFiltersRepository : IGridFiltersRepository
{
    private readonly WTDataDbContext _dbContext;

    public GridFiltersRepository(WTDataDbContext dbContext)
    {
        _dbContext = dbContext;
    }

    public IQueryable<Filter> GetFilters()
    {
        return _dbContext.Filters.AsNoTracking();
    }
}
