/*
 * Holds the display options of one grid extension column, each with a default.
 */
namespace LanriNor.Mobile.Service.Application.Http.GridExtension;

public class GridExtensionColumnSettingsDto
{
    /// <summary>
    /// Columns start visible, reorderable and pickable, but not sortable, filterable or frozen.
    /// </summary>
    public bool Visible { get; set; } = true;
    public bool Reorderable { get; set; } = true;
    public bool Pickable { get; set; } = true;
    public bool Sortable { get; set; } = false;
    public bool Filterable { get; set; } = false;
    public bool Frozen { get; set; } = false;
    public string MinWidth { get; set; } = string.Empty;
    /// <summary>
    /// Only Width has a default size, 150px; MinWidth and MaxWidth stay empty and FormatString
    /// stays null unless set.
    /// </summary>
    public string Width { get; set; } = "150px";
    public string MaxWidth { get; set; } = string.Empty;
    public string? FormatString { get; set; }
}
