/*
 * Places one Part, by PartId, in a Tool, by ToolNr, at Pos with an Nbr and How; the four Adj
 * floats are nullable, so unset ones are null rather than 0.
 */
namespace LanriNor.Mobile.Shared.Domain.Entities.Data;

public class ToolPart : Entity
{
    public int ToolNr { get; set; }

    public short Pos { get; set; }

    public int PartId { get; set; }

    public short Nbr { get; set; }

    public string? How { get; set; }

    public float? AdjDmval { get; set; }

    public float? AdjZval { get; set; }

    public float? AdjArcVal { get; set; }

    public float? AdjXval { get; set; }

    public virtual Part Part { get; set; } = null!;

    public virtual Tool ToolNrNavigation { get; set; } = null!;
}
