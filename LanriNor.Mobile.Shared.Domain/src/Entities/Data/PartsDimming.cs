/*
 * Names a field by FieldName and ties it to one required MasksSub through MasksSubNr.
 */
#nullable enable
namespace LanriNor.Mobile.Shared.Domain.Entities.Data;

public class PartsDimming : Entity
{
    public string FieldName { get; set; } = null!;

    public short MasksSubNr { get; set; }

    public virtual MasksSub MasksSubNrNavigation { get; set; } = null!;
}
