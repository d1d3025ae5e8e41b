/*
 * For the grid named by Context and GridId, pairs each DxColumnName with a RadzenColumnUniqueId,
 * one pair per mapping entry.
 */
using System.Collections.Generic;

namespace LanriNor.Mobile.Client.Application.Http.GridFilters;

public class GridFilterMappingDto
{
    public int Context { get; set; }
    public string GridId { get; set; } = string.Empty;

    public List<GridFilterColumnMappingDto> Mappings { get; set; } = new();
}

public class GridFilterColumnMappingDto
{
    public string DxColumnName { get; set; } = string.Empty;
    public string RadzenColumnUniqueId { get; set; } = string.Empty;
}
