/*
 * The middle level between ClassGroups1 and Class: ClassGroup1Nr points to the parent group and
 * Classes holds the members.
 */
using System.Collections.Generic;

namespace LanriNor.Mobile.Shared.Domain.Entities.Data;

public class ClassGroups2 : Entity
{
    public int Nr { get; set; }

    public string Name { get; set; } = null!;

    public int ClassGroup1Nr { get; set; }

    public virtual ICollection<Class> Classes { get; set; } = new List<Class>();

    public virtual ClassGroups1 ClassGroup1NrNavigation { get; set; } = null!;
}
