/*
 * An application user with a name, an optional hash string and optional binary data, plus the
 * per-user records that point back to it through AppUserId.
 */
using System.Collections.Generic;

namespace LanriNor.Mobile.Shared.Domain.Entities.Data;

public class AppUser : Entity
{
    public int AppUserId { get; set; }

    public string Name { get; set; } = null!;

    public string? Phash { get; set; }

    public byte[]? Data { get; set; }

    /// <summary>
    /// Each collection starts as an empty list, so items can be added to a new user without
    /// assigning a collection first.
    /// </summary>
    public virtual ICollection<AppUserRoleLink> AppUserRoleLinks { get; set; } = new List<AppUserRoleLink>();

    public virtual ICollection<AppUserSelection> AppUserSelections { get; set; } = new List<AppUserSelection>();

    public virtual ICollection<AppUserSetting> AppUserSettings { get; set; } = new List<AppUserSetting>();

    public virtual ICollection<EntityLog> EntityLogs { get; set; } = new List<EntityLog>();

    public virtual ICollection<Filter> Filters { get; set; } = new List<Filter>();

    public virtual ICollection<FiltersOrder> FiltersOrders { get; set; } = new List<FiltersOrder>();

    public virtual ICollection<Wtdidlist> Wtdidlists { get; set; } = new List<Wtdidlist>();
}
