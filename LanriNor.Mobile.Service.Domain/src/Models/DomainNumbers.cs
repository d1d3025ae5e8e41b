namespace LanriNor.Mobile.Service.Domain.Models;

/// <summary>
/// Value-based numbers of the logistics model, converted to and from the plain int of the data
/// model, as CostCenterNr is.
/// </summary>
public sealed record PartNr(int Value)
{
    public static implicit operator int(PartNr partNr) => partNr.Value;
    public static implicit operator PartNr(int value) => new(value);
}

public sealed record SiteNr(int Value)
{
    public static implicit operator int(SiteNr siteNr) => siteNr.Value;
    public static implicit operator SiteNr(int value) => new(value);
}

public sealed record CommisionNr(int Value)
{
    public static implicit operator int(CommisionNr commisionNr) => commisionNr.Value;
    public static implicit operator CommisionNr(int value) => new(value);
}
