/*
 * Attaches one Part, by ApartId, to one Tool, by ToolNr, with Pos, Nbr and text notes; both
 * references are marked null!, so each is expected to be set.
 */
namespace LanriNor.Mobile.Shared.Domain.Entities.Data;

public class ToolAddOn : Entity
{
    public int Nr { get; set; }

    public int ToolNr { get; set; }

    public int ApartId { get; set; }

    public short Pos { get; set; }

    public short Nbr { get; set; }

    public string? Rem { get; set; }

    public string? How { get; set; }

    public virtual Part Apart { get; set; } = null!;

    public virtual Tool ToolNrNavigation { get; set; } = null!;
}
