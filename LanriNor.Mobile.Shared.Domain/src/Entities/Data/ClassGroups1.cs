/*
 * Top level of a two-level grouping: a named group that holds ClassGroups2 entries, which in turn
 * hold classes.
 */
using System.Collections.Generic;

namespace LanriNor.Mobile.Shared.Domain.Entities.Data;

public class ClassGroups1 : Entity
{
    public int Nr { get; set; }

    public string Name { get; set; } = null!;

    public virtual ICollection<ClassGroups2> ClassGroups2s { get; set; } = new List<ClassGroups2>();
}
