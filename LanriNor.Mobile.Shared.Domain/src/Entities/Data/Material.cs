/*
 * A single material in a MatClass, found through MatClassNr, with a description, a quality and a
 * set of designation strings from StNr to User; cut data and tool lists refer to it.
 */
using System.Collections.Generic;

namespace LanriNor.Mobile.Shared.Domain.Entities.Data;

public class Material : Entity
{
    public int Nr { get; set; }

    public int MatClassNr { get; set; }

    public string Description { get; set; }

    public string Quality { get; set; }

    public string StNr { get; set; }

    /// <summary>
    /// Din through Usa are separate strings with no default, so any one of them can be null on its
    /// own.
    /// </summary>
    public string Din { get; set; }

    public string Afnor { get; set; }

    public string Bs { get; set; }

    public string Uni { get; set; }

    public string Jis { get; set; }

    public string Ss { get; set; }

    public string Gost { get; set; }

    public string Uns { get; set; }

    public string Usa { get; set; }

    public string User { get; set; }

    public virtual ICollection<CutData> CutData { get; set; } = new List<CutData>();

    public virtual MatClass MatClassNrNavigation { get; set; }

    public virtual ICollection<ToolLists> ToolLists1s { get; set; } = new List<ToolLists>();
}
