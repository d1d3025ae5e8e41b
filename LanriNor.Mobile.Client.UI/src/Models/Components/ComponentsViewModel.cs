/*
 * Flattens a Part entity into a grid row. ToViewModel copies the part's own fields one to one and
 * takes order quantity, price, place, stock and availability from the first SiteParts entry. It
 * then derives a text Status from the part's Rcparts records. The view model keeps no reference to
 * the entity, and Drawing is never filled by the mapper, so it stays empty.
 */
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Client.UI.Models.Components; 

public class ComponentsViewModel {
    public string Drawing { get; set; } = string.Empty;
    public string InfoLink { get; set; } = string.Empty;
    public string InfoLink1 { get; set; } = string.Empty;
    public string InfoLink2 { get; set; } = string.Empty;
    public string InfoLink3 { get; set; } = string.Empty;
    public int Id { get; set; }
    public short Nr { get; set; }
    public int? Unr { get; set; }
    public string Uid { get; set; } = string.Empty;
    public string Mid { get; set; } = string.Empty;
    public string Design { get; set; } = string.Empty;
    public string? Descript { get; set; } = string.Empty;
    public string Ostock { get; set; } = string.Empty;
    public float? NeckDia { get; set; }
    public float Cradius{ get; set; }
    public bool Cutter { get; set; }
    public float OrderQuant { get; set; }
    /// <summary>
    /// ToViewModel fills this from the site entry's Price.
    /// </summary>
    public float Prize { get; set; }
    public string Place { get; set; } = string.Empty;
    public int Stock { get; set; }
    public int Available { get; set; }
    public string? U1 { get; set; }
    public string? U2 { get; set; }
    public string? U3 { get; set; }
    public string? U4 { get; set; }
    public string? U5 { get; set; }
    public string? U6 { get; set; }
    public string? U7 { get; set; }
    public string? U8 { get; set; }
    public string? U9 { get; set; }
    public string? Status { get; set; }
}
public static class ComponentExtensions {
    /// <summary>
    /// SiteParts must hold at least one entry, because Enumerable.First throws on an empty
    /// sequence; all five site values come from that same first entry. Status is the ChangeToState
    /// of the last Rcparts record in enumeration order, so records ending with ChangeToState 4 give
    /// "4", and an empty Rcparts gives "1".
    /// </summary>
    public static ComponentsViewModel ToViewModel(this Part part) => new() {
        Id = part.Id, Nr = part.Nr, InfoLink = part.InfoLink, InfoLink1 = part.InfoLink1, InfoLink2 = part.InfoLink2,
        InfoLink3 = part.InfoLink3, Unr = part.Unr, Uid = part.Uid, Mid = part.Mid, Design = part.Design,
        Descript = part.Descript, NeckDia = part.NeckDia, Cradius = part.Cradius, Cutter = part.Cutter, U1 = part.U1,
        U2 = part.U2, U3 = part.U3, U4 = part.U4, U5 = part.U5, U6 = part.U6, U7 = part.U7, U8 = part.U8, U9 = part.U9,
        Ostock = part.Ostock, OrderQuant = part.SiteParts.First().OrderQuant, Prize = part.SiteParts.First().Price,
        Place = part.SiteParts.First().Place, Stock = part.SiteParts.First().Stock, Available = part.SiteParts.First().Available,
        Status = part.Rcparts.Count > 0 ? part.Rcparts.Last().ChangeToState.ToString() : "1"
    };
}
