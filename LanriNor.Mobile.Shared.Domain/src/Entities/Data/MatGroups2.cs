/*
 * Second material group level: it belongs to one MatGroups1 through MatGroup1Nr and holds the
 * MatClass entries below it.
 */
using System.Collections.Generic;

namespace LanriNor.Mobile.Shared.Domain.Entities.Data;

public class MatGroups2 : Entity
{
    public int Nr { get; set; }

    public short Pos { get; set; }

    public string Description { get; set; }

    public int MatGroup1Nr { get; set; }

    public virtual ICollection<MatClass> MatClasses { get; set; } = new List<MatClass>();

    public virtual MatGroups1 MatGroup1NrNavigation { get; set; }
}
