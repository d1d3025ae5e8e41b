/*
 * Describes a grid extension by the table that feeds it, the column holding its foreign key, and
 * an ordered list of columns, each carrying names, a unique id, a title and display settings.
 */
using System.Collections.Generic;

namespace LanriNor.Mobile.Client.Application.Http.GridExtension;

public class GridExtensionEntryDto
{
    public string GridId { get; set; } = string.Empty;
    public string TableName { get; set; } = string.Empty;

    public string ForeignKeyColumn { get; set; } = string.Empty;

    public List<GridExtensionColumnDto> Columns { get; set; } = new();
}

public class GridExtensionColumnDto
{
    public string ColumnName { get; set; } = string.Empty;
    public string Property { get; set; } = string.Empty;
    public string UniqueID { get; set; } = string.Empty;
    public string Title { get; set; } = string.Empty;

    public GridExtensionColumnSettingsDto Settings { get; set; } = new();
}

public class GridExtensionColumnSettingsDto
{
    /// <summary>
    /// A new column starts visible, reorderable and pickable, but not sortable, filterable or
    /// frozen.
    /// </summary>
    public bool Visible { get; set; } = true;
    public bool Sortable { get; set; } = false;
    public bool Filterable { get; set; } = false;
    public bool Reorderable { get; set; } = true;
    public bool Pickable { get; set; } = true;
    public bool Frozen { get; set; } = false;

    /// <summary>
    /// Widths are strings, so the unit travels with the number; Width starts at 150px while
    /// MinWidth and MaxWidth start empty.
    /// </summary>
    public string MinWidth { get; set; } = string.Empty;
    public string Width { get; set; } = "150px";
    public string MaxWidth { get; set; } = string.Empty;
    public string? FormatString { get; set; }
}
