/*
 * A class record with a name, an optional comment and optional picture bytes. It belongs to one
 * ClassGroups2 entry through ClassGroup2Nr and holds the parts and tools in it.
 */
using System;
using System.Collections.Generic;

namespace LanriNor.Mobile.Shared.Domain.Entities.Data;

public class Class : Entity
{
    public int Nr { get; set; }

    public string Name { get; set; } = null!;

    public string? Comment { get; set; }

    public int ClassGroup2Nr { get; set; }

    public byte[]? ClassPic { get; set; }

    public DateTime? DummyTs { get; set; }

    public virtual ClassGroups2 ClassGroup2NrNavigation { get; set; } = null!;

    public virtual ICollection<Part> Parts { get; set; } = new List<Part>();

    public virtual ICollection<Tool> Tools { get; set; } = new List<Tool>();
}
