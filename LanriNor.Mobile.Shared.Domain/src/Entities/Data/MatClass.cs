/*
 * A material class under one MatGroups2 entry through MatGroup2Nr, sitting between the group
 * levels above it and the Materials below it; cut data and tool lists also refer to it.
 */
using System.Collections.Generic;

namespace LanriNor.Mobile.Shared.Domain.Entities.Data;

public class MatClass : Entity
{
    public int Nr { get; set; }

    public int MatGroup2Nr { get; set; }

    public short Pos { get; set; }

    public string Description { get; set; }

    public string Quality { get; set; }

    public string Dmc { get; set; }

    public virtual ICollection<CutData> CutData { get; set; } = new List<CutData>();

    public virtual ICollection<Material> Materials { get; set; } = new List<Material>();

    public virtual MatGroups2 MatGroup2NrNavigation { get; set; }

    public virtual ICollection<ToolLists> ToolList1s { get; set; } = new List<ToolLists>();
}
