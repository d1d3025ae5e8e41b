/*
 * Describes one grid extension column: its column name, property, unique id, title and display
 * settings, with strings empty and settings defaulted.
 */
namespace LanriNor.Mobile.Service.Application.Http.GridExtension;

public class GridExtensionColumnDto
{
    public string ColumnName { get; set; } = string.Empty;
    public string Property { get; set; } = string.Empty;
    public string UniqueID { get; set; } = string.Empty;
    public string Title { get; set; } = string.Empty;
    public GridExtensionColumnSettingsDto Settings { get; set; } = new();
}
