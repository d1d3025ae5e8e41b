/*
 * Holds one record owned by an Owner and shared by any number of Part records, with two optional
 * names, four optional byte arrays, and two sets of optional size and reference floats. Each of
 * the two sets has the same shape, for example Size1Z, Size1X, Ref1Z, Ref1X and RefLength1.
 */
#nullable enable
namespace LanriNor.Mobile.Shared.Domain.Entities.Data;

public class PartPic : Entity
{
    public short OwnerNr { get; set; }

    public short Nr { get; set; }

    public int Id { get; set; }

    public string? Name1 { get; set; }

    public string? Name2 { get; set; }

    /// <summary>
    /// Raw byte payloads whose format is neither read nor checked in this class, and each may be
    /// null.
    /// </summary>
    public byte[]? PicDraft1 { get; set; }

    public byte[]? PicDraft2 { get; set; }

    public byte[]? PicDetail { get; set; }

    public byte[]? PartShape { get; set; }

    public float? Size1Z { get; set; }

    public float? Size1X { get; set; }

    public float? Ref1Z { get; set; }

    public float? Ref1X { get; set; }

    public float? RefLength1 { get; set; }

    public float? Size2Z { get; set; }

    public float? Size2X { get; set; }

    public float? Ref2Z { get; set; }

    public float? Ref2X { get; set; }

    public float? RefLength2 { get; set; }

    public DateTime? Mdate { get; set; }

    public short DataFix { get; set; }

    /// <summary>
    /// Non-nullable by declaration, yet it starts as null through null! until a value is assigned.
    /// </summary>
    public string DxffullFileName { get; set; } = null!;

    public DateTime? DummyTs { get; set; }

    public virtual Owner OwnerNrNavigation { get; set; } = null!;

    public virtual ICollection<Part> Parts { get; set; } = new List<Part>();
}
