/*
 * A named, described user right; the roles holding it are reached through the AppRoleRightLink
 * collection.
 */
using System.Collections.Generic;

namespace LanriNor.Mobile.Shared.Domain.Entities.Data;

public class AppUserRight : Entity
{
    public int AppRightId { get; set; }

    public string Name { get; set; } = null!;

    public string Description { get; set; } = null!;

    public virtual ICollection<AppRoleRightLink> AppRoleRightLinks { get; set; } = new List<AppRoleRightLink>();
}
