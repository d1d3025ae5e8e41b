/*
 * Stores one owner record numbered by a short Nr, with a required Oname, many optional text, date
 * and flag fields, and the Group, MatchCode, PartPic and Part collections that belong to it.
 */
#nullable enable
namespace LanriNor.Mobile.Shared.Domain.Entities.Data;

public class Owner : Entity
{
    /// <summary>
    /// Short, so its range is -32768 to 32767, and Part.OwnerNr and PartPic.OwnerNr use the same
    /// short type.
    /// </summary>
    public short Nr { get; set; }

    public string? Description { get; set; }

    /// <summary>
    /// Declared non-nullable but initialised with null!, so a new Owner holds null here until a
    /// value is assigned.
    /// </summary>
    public string Oname { get; set; } = null!;

    public string? Dname { get; set; }

    public string? Oaddr1 { get; set; }

    public string? Oaddr2 { get; set; }

    public string? Oaddr3 { get; set; }

    public string? Oaddr4 { get; set; }

    public string? Otel { get; set; }

    public string? Ofax { get; set; }

    public DateTime? Odate { get; set; }

    public string? Daddr1 { get; set; }

    public string? Daddr2 { get; set; }

    public string? Daddr3 { get; set; }

    public string? Daddr4 { get; set; }

    public string? Dtel { get; set; }

    public string? Dfax { get; set; }

    public string? Dcond { get; set; }

    public DateTime? PriceDate { get; set; }

    public string? Currency { get; set; }

    public bool Expert { get; set; }

    public string? Url { get; set; }

    public string? Oemail { get; set; }

    /// <summary>
    /// All four collections start as empty lists, so items can be added to a new Owner without a
    /// null check.
    /// </summary>
    public virtual ICollection<Group> Groups { get; set; } = new List<Group>();

    public virtual ICollection<MatchCode> MatchCodes { get; set; } = new List<MatchCode>();

    public virtual ICollection<PartPic> PartPics { get; set; } = new List<PartPic>();

    public virtual ICollection<Part> Parts { get; set; } = new List<Part>();
}
