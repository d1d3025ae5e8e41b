/*
 * Links two Part records, one through PartId as Part and one through ApartId as Apart, with short
 * Pos and Nbr values and optional Rem and How text.
 */
#nullable enable
namespace LanriNor.Mobile.Shared.Domain.Entities.Data;

public class PartAddOn : Entity
{
    public int Nr { get; set; }

    public int PartId { get; set; }

    public int ApartId { get; set; }

    public short Pos { get; set; }

    public short Nbr { get; set; }

    public string? Rem { get; set; }

    public string? How { get; set; }

    public virtual Part Apart { get; set; } = null!;

    public virtual Part Part { get; set; } = null!;
}
