namespace LanriNor.Mobile.Service.Application.Http.GridExtension;

/// <summary>
/// A single row of data returned for a linked (extended) table. Each row is
/// joined back to its main grid record through the foreign key value.
/// </summary>
public class GridExtensionDataRowDto
{
    /// <summary>
    /// Value of the foreign key column that links this row to its main record.
    /// </summary>
    public int ForeignKeyValue { get; set; }
    /// <summary>
    /// Column values keyed by column name; values may be null.
    /// </summary>
    public Dictionary<string, object?> Data { get; set; } = new();
}
