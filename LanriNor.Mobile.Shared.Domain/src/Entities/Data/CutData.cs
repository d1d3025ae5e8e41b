/*
 * A CutData record keyed to one MatClass and optionally to a part, tool, Material, CoolentType and
 * TypeOfCut, holding float and integer values plus attached custom data.
 */
using System.Collections.Generic;

namespace LanriNor.Mobile.Shared.Domain.Entities.Data;

public class CutData : Entity
{
    public int Nr { get; set; }

    public int? PartId { get; set; }

    public int? ToolNr { get; set; }

    public int MatClassNr { get; set; }

    public int? MaterialNr { get; set; }

    public float Ap { get; set; }

    public float Ae { get; set; }

    public float Dm { get; set; }

    public string? Rem { get; set; }

    public float Vc { get; set; }

    public float Fz { get; set; }

    public float Time { get; set; }

    public float P { get; set; }

    /// <summary>
    /// S and Teeth are integers while the other measured values are floats, so these two cannot
    /// hold fractions.
    /// </summary>
    public int S { get; set; }

    public float F { get; set; }

    public short Teeth { get; set; }

    public float L { get; set; }

    public float Tc { get; set; }

    public bool Metric { get; set; }

    /// <summary>
    /// CoolentType and TypeOfCut hold ids without the Nr suffix; their references are
    /// CoolentTypeNavigation and TypeOfCutNavigation.
    /// </summary>
    public int? CoolentType { get; set; }

    public int? TypeOfCut { get; set; }

    public virtual CoolentType? CoolentTypeNavigation { get; set; }

    public virtual MatClass MatClassNrNavigation { get; set; } = null!;

    public virtual Material? MaterialNrNavigation { get; set; }

    public virtual Part? Part { get; set; }

    public virtual Tool? ToolNrNavigation { get; set; }

    public virtual TypeOfCut? TypeOfCutNavigation { get; set; }

    public virtual ICollection<CustomData> CustomData { get; set; } = new List<CustomData>();
}
