/*
 * Ties a grid id to a table, the foreign key column that links it, and its columns.
 */
namespace LanriNor.Mobile.Service.Application.Http.GridExtension;

public class GridExtensionEntryDto
{
    public string GridId { get; set; } = string.Empty;
    public string TableName { get; set; } = string.Empty;
    public string ForeignKeyColumn { get; set; } = string.Empty;
    public List<GridExtensionColumnDto> Columns { get; set; } = [];
}
