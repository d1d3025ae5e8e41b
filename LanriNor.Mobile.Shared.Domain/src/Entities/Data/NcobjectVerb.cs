/*
 * Holds one numbered verb with a required Name and the NcobjectTypeVerb records that refer to it,
 * starting with an empty list.
 */
#nullable enable
namespace LanriNor.Mobile.Shared.Domain.Entities.Data;

public class NcobjectVerb : Entity
{
    public int Nr { get; set; }

    public string Name { get; set; } = null!;

    public string? Descript { get; set; }

    public virtual ICollection<NcobjectTypeVerb> NcobjectTypeVerbs { get; set; } = new List<NcobjectTypeVerb>();
}
