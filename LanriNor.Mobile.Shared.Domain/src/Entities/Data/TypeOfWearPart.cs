using System.Collections.Generic;

namespace LanriNor.Mobile.Shared.Domain.Entities.Data;

/// <summary>
/// Caption lookup keyed by a short Id, with the Parts that use it.
/// </summary>
public class TypeOfWearPart : Entity
{
    public short Id { get; set; }

    public string Caption { get; set; } = null!;

    public virtual ICollection<Part> Parts { get; set; } = new List<Part>();
}
