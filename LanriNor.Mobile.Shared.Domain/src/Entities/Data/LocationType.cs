/*
 * Names a kind of location; each Location carries its LocationTypeId and appears in Locations.
 */
using System.Collections.Generic;

namespace LanriNor.Mobile.Shared.Domain.Entities.Data;

public class LocationType : Entity
{
    public int LocationTypeId { get; set; }

    public string Name { get; set; }

    public virtual ICollection<Location> Locations { get; set; } = new List<Location>();
}
