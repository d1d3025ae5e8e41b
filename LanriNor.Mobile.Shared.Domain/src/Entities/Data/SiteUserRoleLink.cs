/*
 * Links one Site to one AppUserRole through SiteNr and UserRoleId, with a navigation property for
 * each side.
 */
#nullable enable
namespace LanriNor.Mobile.Shared.Domain.Entities.Data;

public class SiteUserRoleLink : Entity
{
    public int SiteNr { get; set; }

    public int UserRoleId { get; set; }

    public virtual Site SiteNrNavigation { get; set; } = null!;

    public virtual AppUserRole UserRole { get; set; } = null!;
}
