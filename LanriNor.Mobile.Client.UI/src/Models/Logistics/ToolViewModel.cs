/*
 * Builds a tool requester row from a Tool. It keeps the entity and replaces each null text with an
 * empty string.
 */
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Client.UI.Models.Logistics;

public class ToolViewModel {
    public int Nr { get; set; }
    public string Descript { get; set; } = string.Empty;
    public string OldName { get; set; } = string.Empty;
    public string Design { get; set; } = string.Empty;
    public string Sort { get; set; } = string.Empty;
    public Tool? Entity { get; set; }
    public string ImageSrc { get; set; } = string.Empty;
    public string AddAction { get; set; } = string.Empty;
}
public static class ToolViewModelExtensions {
    /// <summary>
    /// ImageSrc is taken from the tool's Msign value. AddAction is not set here and stays empty,
    /// and Nr is copied unchanged.
    /// </summary>
    public static ToolViewModel ToToolRequestorViewModel(this Tool tool) =>
        new() {
            Entity = tool, Nr = tool.Nr, Descript = tool.Descript ?? string.Empty,
            OldName = tool.OldName ?? string.Empty, Design = tool.Design ?? string.Empty,
            Sort = tool.Sort ?? string.Empty, ImageSrc = tool.Msign ?? string.Empty
        };
}
