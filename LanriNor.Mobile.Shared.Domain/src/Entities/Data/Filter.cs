/*
 * A saved filter with a context number, a caption and XML text, optionally owned by a user and
 * ordered per user through FiltersOrder.
 */
using System.Collections.Generic;

namespace LanriNor.Mobile.Shared.Domain.Entities.Data;

public class Filter : Entity
{
    public int Id { get; set; }

    public int Context { get; set; }

    public string Caption { get; set; } = null!;

    public int? AppUserId { get; set; }

    public string XmlInfo { get; set; } = null!;

    public virtual AppUser? AppUser { get; set; }

    public virtual ICollection<FiltersOrder> FiltersOrders { get; set; } = new List<FiltersOrder>();
}
