/*
 * Init-only shapes that list, for one grid id and context number, pairs of a DxColumnName and a
 * RadzenColumnUniqueId.
 */
namespace LanriNor.Mobile.Service.Application.Http.GridFilters;

public class GridFilterMappingDto
{
    public string GridId { get; init; } = string.Empty;
    public int Context { get; init; }
    public IReadOnlyList<GridFilterColumnMappingDto> Mappings { get; init; } = [];
}

public class GridFilterColumnMappingDto
{
    public string DxColumnName { get; init; } = string.Empty;
    public string RadzenColumnUniqueId { get; init; } = string.Empty;
}
