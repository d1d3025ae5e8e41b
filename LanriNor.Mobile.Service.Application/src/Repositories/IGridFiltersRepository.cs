/*
 * Exposes grid filters as an IQueryable, so callers compose and run the query themselves.
 */
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Application.Repositories;

public interface IGridFiltersRepository
{
    IQueryable<Filter> GetFilters();
}
