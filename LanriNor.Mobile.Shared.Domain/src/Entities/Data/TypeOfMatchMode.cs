/*
 * Caption lookup keyed by a short Id.
 */
using System.Collections.Generic;

namespace LanriNor.Mobile.Shared.Domain.Entities.Data;

public class TypeOfMatchMode : Entity
{
    public short Id { get; set; }

    public string Caption { get; set; } = null!;

    /// <summary>
    /// Four Part collections, one per role named in each property, keep the relationships apart,
    /// since a single collection could not tell which Part reference points here.
    /// </summary>
    public virtual ICollection<Part> PartMatchCmode1Navigations { get; set; } = new List<Part>();

    public virtual ICollection<Part> PartMatchCmode2Navigations { get; set; } = new List<Part>();

    public virtual ICollection<Part> PartMatchCmode3Navigations { get; set; } = new List<Part>();

    public virtual ICollection<Part> PartMatchMmode1Navigations { get; set; } = new List<Part>();
}
