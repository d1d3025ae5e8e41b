/*
 * Gathers the accounts, SitePart entries, user-role links and workstations under one numbered site
 * with an optional Name. Every collection starts as an empty list.
 */
#nullable enable
namespace LanriNor.Mobile.Shared.Domain.Entities.Data;

public class Site : Entity
{
    public int Nr { get; set; }

    public string? Name { get; set; }

    public virtual ICollection<Account> Accounts { get; set; } = new List<Account>();

    public virtual ICollection<SitePart> SiteParts { get; set; } = new List<SitePart>();

    public virtual ICollection<SiteUserRoleLink> SiteUserRoleLinks { get; set; } = new List<SiteUserRoleLink>();

    public virtual ICollection<Workstation> Workstations { get; set; } = new List<Workstation>();
}
