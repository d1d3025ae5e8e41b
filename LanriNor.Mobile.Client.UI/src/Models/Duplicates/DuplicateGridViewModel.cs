/*
 * Holds one row of a duplicate grid as plain settable properties. It has text columns and nullable
 * numbers for place dimensions, tool and duplicate numbers and tool measurements. It also carries
 * the LocationPlaceDuplo entity behind the row and a highlight flag. Strings start empty and every
 * nullable number starts null.
 */
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Client.UI.Models.Duplicates;

public class DuplicateGridViewModel {
    public string Drawing { get; set; } = string.Empty;
    public string Sort { get; set; } = string.Empty;
    public string LocationName { get; set; } = string.Empty;
    public string PlaceName { get; set; } = string.Empty;
    public string DuploUniqueText { get; set; } = string.Empty;
    public string DuploHow { get; set; } = string.Empty;
    public string ToolLife { get; set; } = string.Empty;
    public string ToolDescript { get; set; } = string.Empty;
    public string ToolDesign { get; set; } = string.Empty;
    /// <summary>
    /// Reference to the source LocationPlaceDuplo; null by default.
    /// </summary>
    public LocationPlaceDuplo? Entity { get; set; }
    public int LocationId { get; set; }
    public int? PlaceId { get; set; }
    public int? PlaceDim1 { get; set; }
    public int? PlaceDim2 { get; set; }
    public int? PlaceDim3 { get; set; }
    public int? DuploId { get; set; }
    public int? DuploToolNr { get; set; }
    public int? DuploDuploNr { get; set; }
    public int? PlaceDefToolNr { get; set; }
    public int? PlaceDefDuploNr { get; set; }
    public int? DuploT { get; set; }
    public float? ToolLifePercent { get; set; }
    public float? ToolDmc { get; set; }
    public float? ToolCLength { get; set; }
    public float? ToolRColl { get; set; }
    public float? ToolLColl { get; set; }
    public float? ToolCRadius { get; set; }
    public float? ToolCMainArc { get; set; }
    public float? ToolCArc { get; set; }
    public float? ToolP { get; set; }
    public float? ToolLength { get; set; }
    /// <summary>
    /// Defaults to false; nothing in this class changes it.
    /// </summary>
    public bool IsHighlighted { get; set; }
}
