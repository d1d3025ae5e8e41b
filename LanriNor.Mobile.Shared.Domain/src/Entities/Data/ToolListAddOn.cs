/*
 * Same shape as ToolAddOn, but attaches a Part, by ApartId, to a ToolLists header instead of a
 * Tool; both references are marked null!.
 */
namespace LanriNor.Mobile.Shared.Domain.Entities.Data;

public class ToolListAddOn : Entity
{
    public int Nr { get; set; }

    public int ToolListNr { get; set; }

    public int ApartId { get; set; }

    public short Pos { get; set; }

    public short Nbr { get; set; }

    public string? Rem { get; set; }

    public string? How { get; set; }

    public virtual Part Apart { get; set; } = null!;

    public virtual ToolLists ToolListNrNavigation { get; set; } = null!;
}
