/*
 * Holds per-column grid settings keyed by property name and keeps their order indexes consistent
 * when a column is moved to a new place.
 */
using Microsoft.AspNetCore.Components;
using Radzen;

namespace LanriNor.Mobile.Client.UI.Models;

/// <summary>
/// A grid's column layout, stored per user through IConfigApi.
/// </summary>
public class RadzenGridSettings
{
    public Dictionary<string, RadzenColumnSettings> Columns { get; set; } = [];

    /// <summary>
    /// Uses the dictionary indexer, so an unknown property name throws KeyNotFoundException.
    /// </summary>
    public RadzenColumnSettings GetColumn(string property) => Columns[property];

    /// <summary>
    /// Moves the column to newIndex and shifts the columns between the old and the new place by one.
    /// </summary>
    public void HandleColumnReordered(string property, int newIndex, int oldIndex)
    {
        // Example with columns at 0,1,2,3 and a move from 1 to 3: the columns at 2 and 3 drop to 1
        // and 2, and the moved column, still at 1 and so not above oldIndex, is untouched until
        // the last line sets it to 3. Equal indexes change nothing.
        foreach (var column in Columns.Values)
        {
            if (oldIndex < newIndex && column.OrderIndex > oldIndex && column.OrderIndex <= newIndex)
                column.OrderIndex--;
            else if (newIndex < oldIndex && column.OrderIndex >= newIndex && column.OrderIndex < oldIndex)
                column.OrderIndex++;
        }
        GetColumn(property).OrderIndex = newIndex;
    }
}

public class RadzenColumnSettings
{
    public string Property { get; set; } = string.Empty;
    public string? UniqueID { get; set; }
    public int OrderIndex { get; set; }
    public bool Visible { get; set; } = true;
    public string? Width { get; set; }
    public string? MinWidth { get; set; }
    public string? MaxWidth { get; set; }
    public bool Sortable { get; set; } = true;
    public bool Filterable { get; set; } = true;
    public bool Reorderable { get; set; } = true;
    public bool Pickable { get; set; } = true;
    public bool Frozen { get; set; }
    public SortOrder? SortOrder { get; set; }
    public TextAlign TextAlign { get; set; } = TextAlign.Left;
    public bool HasTemplate { get; set; }

    /// <summary>
    /// Only order, visibility and width are copied; sorting, alignment and the other flags keep
    /// their own values.
    /// </summary>
    public void CopySettingsFrom(RadzenColumnSettings other)
    {
        OrderIndex = other.OrderIndex;
        Visible = other.Visible;
        Width = other.Width;
    }
}

public class RadzenColumnSettings<T> : RadzenColumnSettings
{
    public RenderFragment<T> Template { get; set; } = default!;
}

public static class RadzenGridSettingsExtensions
{
    /// <summary>
    /// A column with HasTemplate set whose runtime type is not RadzenColumnSettings&lt;T&gt; is
    /// dropped by OfType without error.
    /// </summary>
    public static IEnumerable<RadzenColumnSettings<T>> FindTemplatedColumns<T>(this IEnumerable<RadzenColumnSettings> columns) =>
        columns.Where(c => c.HasTemplate).OfType<RadzenColumnSettings<T>>();
}
