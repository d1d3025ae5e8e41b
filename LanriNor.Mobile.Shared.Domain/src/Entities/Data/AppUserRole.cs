/*
 * A user role and everything attached to it: links to rights and users, Ncrole records,
 * role-action-account links and site links.
 */
using System.Collections.Generic;

namespace LanriNor.Mobile.Shared.Domain.Entities.Data;

public class AppUserRole : Entity
{
    public int UserRoleId { get; set; }

    public string UserRole { get; set; } = null!;

    /// <summary>
    /// Rights come through AppRoleRightLink and users through AppUserRoleLink, so a role can hold
    /// many of each, and the same right or user can be linked to many roles.
    /// </summary>
    public virtual ICollection<AppRoleRightLink> AppRoleRightLinks { get; set; } = new List<AppRoleRightLink>();

    public virtual ICollection<AppUserRoleLink> AppUserRoleLinks { get; set; } = new List<AppUserRoleLink>();

    public virtual ICollection<NcroleFolderStati> NcroleFolderStatis { get; set; } = new List<NcroleFolderStati>();

    public virtual ICollection<NcroleMachine> NcroleMachines { get; set; } = new List<NcroleMachine>();

    public virtual ICollection<NcroleObjectTypeVerb> NcroleObjectTypeVerbs { get; set; } = new List<NcroleObjectTypeVerb>();

    public virtual ICollection<NcroleObjectType> NcroleObjectTypes { get; set; } = new List<NcroleObjectType>();

    public virtual ICollection<RoleActionAccount> RoleActionAccounts { get; set; } = new List<RoleActionAccount>();

    public virtual ICollection<SiteUserRoleLink> SiteUserRoleLinks { get; set; } = new List<SiteUserRoleLink>();
}
