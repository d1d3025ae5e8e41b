/*
 * Builds a tool requester row from a Part. It keeps the entity and replaces each null text with an
 * empty string.
 */
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Client.UI.Models.Logistics;

public class PartViewModel {
    public int Id { get; set; }
    public short Nr { get; set; }
    public int? Unr { get; set; }
    public string Mid { get; set; } = string.Empty;
    public string Sort { get; set; } = string.Empty;
    public string Descript { get; set; } = string.Empty;
    public Part? Entity { get; set; }
    public string ImageSrc { get; set; } = string.Empty;
    public string AddAction { get; set; } = string.Empty;
}
public static class PartViewModelExtensions {
    /// <summary>
    /// ImageSrc is taken from the part's Adapt value. AddAction is not set here and stays empty,
    /// and Unr is copied as is, so it may be null.
    /// </summary>
    public static PartViewModel ToToolRequestorViewModel(this Part part) =>
        new() {
            Entity = part, Id = part.Id, Nr = part.Nr, Unr = part.Unr,
            Mid = part.Mid ?? string.Empty, Sort = part.Sort ?? string.Empty, Descript = part.Descript ?? string.Empty,
            ImageSrc = part.Adapt ?? string.Empty
        };
}
