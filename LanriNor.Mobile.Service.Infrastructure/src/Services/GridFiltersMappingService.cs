/*
 * Returns the filter column mappings configured for a grid, matched by GridId without regard to
 * case, as DxColumnName/RadzenColumnUniqueId pairs copied into a DTO.
 */
using Microsoft.Extensions.Options;
using LanriNor.Mobile.Service.Application.Http.GridFilters;
using LanriNor.Mobile.Service.Application.Services;
using LanriNor.Mobile.Service.Domain.Settings;

namespace LanriNor.Mobile.Service.Infrastructure.Services;

internal class GridFiltersMappingService(IOptions<GridFilterSettings> settings) : IGridFiltersMappingService
{
    public ErrorOr<GridFilterMappingDto> GetMappingsByGridId(string gridId)
    {
        var entry = settings.Value.Entries.FirstOrDefault(x => string.Equals(x.GridId, gridId, StringComparison.OrdinalIgnoreCase));
        // A missing grid and a grid with no mappings both give the same Validation error, so
        // callers cannot tell the two apart.
        if (entry is null || entry.Mappings.Count == 0)
        {
            return Error.Validation("GridFilters.NoMappings", $"No filter mappings for grid '{gridId}'");
        }

        return new GridFilterMappingDto
        {
            GridId = entry.GridId,
            Context = entry.Context,
            Mappings = entry.Mappings
                .Select(x => new GridFilterColumnMappingDto { DxColumnName = x.DxColumnName, RadzenColumnUniqueId = x.RadzenColumnUniqueId })
                .ToList()
        };
    }
}
