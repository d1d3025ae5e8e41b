/*
 * Names a numbered record and lists the MatGroups1 entries that refer to it, starting with an
 * empty list.
 */
#nullable enable
namespace LanriNor.Mobile.Shared.Domain.Entities.Data;

public class Standard : Entity
{
    public int Nr { get; set; }

    public string Name { get; set; } = null!;

    public virtual ICollection<MatGroups1> MatGroups1s { get; set; } = new List<MatGroups1>();
}
