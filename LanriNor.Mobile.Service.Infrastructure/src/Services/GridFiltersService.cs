/*
 * Returns the repository's filter query with Distinct added; nothing runs until the caller
 * enumerates it, when duplicates are removed in the query.
 */
using LanriNor.Mobile.Service.Application.Repositories;
using LanriNor.Mobile.Service.Application.Services;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Infrastructure.Services;

internal class GridFiltersService(IGridFiltersRepository gridFiltersRepository) : IGridFiltersService
{
    public IQueryable<Filter> GetFilters() => gridFiltersRepository.GetFilters().Distinct();
}
