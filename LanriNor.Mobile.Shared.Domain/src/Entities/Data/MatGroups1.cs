/*
 * First material group level, tied to a Standard by StandardNr and parent of the MatGroups2
 * entries listed in MatGroups2s.
 */
using System.Collections.Generic;

namespace LanriNor.Mobile.Shared.Domain.Entities.Data;

public class MatGroups1 : Entity
{
    public int Nr { get; set; }

    public short Pos { get; set; }

    public string Description { get; set; }

    public int StandardNr { get; set; }

    public virtual ICollection<MatGroups2> MatGroups2s { get; set; } = new List<MatGroups2>();

    public virtual Standard StandardNrNavigation { get; set; }
}
