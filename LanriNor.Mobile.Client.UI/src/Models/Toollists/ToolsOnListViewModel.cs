/*
 * Builds a row for a tool on a tool list from a Tool. It keeps the entity, turns null texts into
 * empty strings and derives a text Status from the tool's Rctools records.
 */
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Client.UI.Models.Toollists;

public class ToolsOnListViewModel {
    public string Drawing { get; set; } = string.Empty;
    public string OldName { get; set; } = string.Empty;
    public string Descript { get; set; } = string.Empty;
    public string Design { get; set; } = string.Empty;
    public Tool? Entity { get; set; }
    public int Nr { get; set; }
    public string? Status { get; set; }
}
public static class ToolsOnListExtensions {
    /// <summary>
    /// Drawing is always empty. Status comes from the last Rctools record, so a list ending with
    /// ChangeToState 3 gives "3", and a tool with no records gives "1".
    /// </summary>
    public static ToolsOnListViewModel ToToolsOnListViewModel(this Tool tool) => new() {
        Entity = tool,
        Nr = tool.Nr,
        Drawing = string.Empty,
        OldName = tool.OldName ?? string.Empty,
        Descript = tool.Descript ?? string.Empty,
        Design = tool.Design ?? string.Empty,
        Status = tool.Rctools.Count > 0
            ? tool.Rctools.Last()
                .ChangeToState.ToString()
            : "1"
    };
}
