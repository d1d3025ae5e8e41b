/*
 * Records where a ToolDuplo currently is: a required location and, optionally, a place within it
 * and the duplo itself.
 */
namespace LanriNor.Mobile.Shared.Domain.Entities.Data;

public class LocationPlaceDuplo : Entity
{
    public int CurLocationId { get; set; }

    public int? CurPlaceId { get; set; }

    public int? ToolDuploId { get; set; }

    public virtual Location CurLocation { get; set; }

    public virtual LocationPlace CurPlace { get; set; }

    public virtual ToolDuplo ToolDuplo { get; set; }
}
