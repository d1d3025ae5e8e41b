using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Application.Services;

/// <summary>
/// Service interface for retrieving grid filters.
/// </summary>
public interface IGridFiltersService
{
    /// <summary>
    /// Gets all distinct filters from the filter table.
    /// </summary>
    /// <returns>An <see cref="IQueryable{Filter}"/>.</returns>
    IQueryable<Filter> GetFilters();
}
