/*
 * Associates a FieldName with optional Mask and MasksSub numbers and four nullable value slots of
 * string, int, double and bool type.
 */
#nullable enable
namespace LanriNor.Mobile.Shared.Domain.Entities.Data;

public class PartsDefault : Entity
{
    public int Nr { get; set; }

    public string FieldName { get; set; } = null!;

    public short? MaskNr { get; set; }

    public short? MasksSubNr { get; set; }

    public string? ValC { get; set; }

    public int? ValL { get; set; }

    /// <summary>
    /// ValF is a double, unlike the single-precision float measures on Part.
    /// </summary>
    public double? ValF { get; set; }

    public bool? ValB { get; set; }

    public virtual Mask? MaskNrNavigation { get; set; }

    public virtual MasksSub? MasksSubNrNavigation { get; set; }
}
