/*
 * A named, tagged entry with a visibility flag and its Camtool entries, which link it to tools.
 */
using System.Collections.Generic;

namespace LanriNor.Mobile.Shared.Domain.Entities.Data;

public class Cam : Entity
{
    public int Id { get; set; }

    public string Name { get; set; } = null!;

    public string Tag { get; set; } = null!;

    public bool Visible { get; set; }

    public virtual ICollection<Camtool> Camtools { get; set; } = new List<Camtool>();
}
