/*
 * Caption lookup keyed by a short Id; two Part collections keep apart the Parts linked through
 * their Sense and SpinDir references.
 */
using System.Collections.Generic;

namespace LanriNor.Mobile.Shared.Domain.Entities.Data;

public class TypeOfRotation : Entity
{
    public short Id { get; set; }

    public string Caption { get; set; } = null!;

    public virtual ICollection<Part> PartSenseNavigations { get; set; } = new List<Part>();

    public virtual ICollection<Part> PartSpinDirNavigations { get; set; } = new List<Part>();
}
