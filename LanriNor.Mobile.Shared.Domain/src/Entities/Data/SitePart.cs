/*
 * Holds the values for one Part at one Site through SiteNr and PartId: OrderMin, OrderMax and
 * OrderQuant, Stock and Available counts, a required Place, a Price and flags.
 */
#nullable enable
namespace LanriNor.Mobile.Shared.Domain.Entities.Data;

public class SitePart : Entity
{
    public int SiteNr { get; set; }

    public int PartId { get; set; }

    public int OrderMin { get; set; }

    public int OrderMax { get; set; }

    public int OrderQuant { get; set; }

    public float Dspan { get; set; }

    public int Stock { get; set; }

    public int Available { get; set; }

    public string Place { get; set; } = null!;

    public float Price { get; set; }

    public bool Preferred { get; set; }

    /// <summary>
    /// Psused is a nullable bool while Preferred is not, so Psused has three states: true, false
    /// and unset.
    /// </summary>
    public bool? Psused { get; set; }

    public string? Dduration { get; set; }

    public virtual Part Part { get; set; } = null!;

    public virtual Site SiteNrNavigation { get; set; } = null!;
}
