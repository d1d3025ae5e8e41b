/*
 * Keeps a numbered entry for FieldName with optional Mask and MasksSub links, an optional Vrule
 * and Vmessage string, and a nullable InheritValues flag that can be true, false or unset.
 */
#nullable enable
namespace LanriNor.Mobile.Shared.Domain.Entities.Data;

public class PartsValidation : Entity
{
    public int Nr { get; set; }

    public string FieldName { get; set; } = null!;

    public short? MaskNr { get; set; }

    public short? MasksSubNr { get; set; }

    public string? Vrule { get; set; }

    public string? Vmessage { get; set; }

    public bool? InheritValues { get; set; }

    public virtual Mask? MaskNrNavigation { get; set; }

    public virtual MasksSub? MasksSubNrNavigation { get; set; }
}
