namespace LanriNor.Mobile.Service.Domain.Models.SiteParts;

/// <summary>
/// The stock of one part at one site, as a booking changes it.
/// </summary>
public record SitePart(int SiteNr, int PartId, int Stock, int Available, bool? Psused, float Price)
{
    public static implicit operator SitePart?(Shared.Domain.Entities.Data.SitePart? entity) =>
        entity is null ? null : new(entity.SiteNr, entity.PartId, entity.Stock, entity.Available, entity.Psused, entity.Price);
}
