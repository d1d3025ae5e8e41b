namespace LanriNor.Mobile.Service.Domain.Settings;

/// <summary>
/// The "GridFilters" section: per grid, the filter context and its column mappings.
/// </summary>
public class GridFilterSettings
{
    public List<GridFilterEntry> Entries { get; set; } = [];
}

public class GridFilterEntry
{
    public string GridId { get; set; } = string.Empty;
    public int Context { get; set; }
    public List<GridFilterColumnMapping> Mappings { get; set; } = [];
}

public class GridFilterColumnMapping
{
    public string DxColumnName { get; set; } = string.Empty;
    public string RadzenColumnUniqueId { get; set; } = string.Empty;
}

/// <summary>
/// The "GridExtensions" section: extra columns a grid reads from another table by a foreign key.
/// </summary>
public class GridExtensionSettings
{
    public List<GridExtensionEntry> Entries { get; set; } = [];
}

public class GridExtensionEntry
{
    public string GridId { get; set; } = string.Empty;
    public string TableName { get; set; } = string.Empty;
    public string ForeignKeyColumn { get; set; } = string.Empty;
    public List<GridExtensionColumnConfig> Columns { get; set; } = [];
}

public class GridExtensionColumnConfig
{
    public string ColumnName { get; set; } = string.Empty;
    public GridExtensionColumnTitle Title { get; set; } = new();
}

/// <summary>
/// The column title: Default, or the text for a culture name in Translations.
/// </summary>
public class GridExtensionColumnTitle
{
    public string Default { get; set; } = string.Empty;
    public Dictionary<string, string> Translations { get; set; } = [];
}
