/*
 * Links a user role to a user right by their ids, with a reference to each.
 */
namespace LanriNor.Mobile.Shared.Domain.Entities.Data;

public class AppRoleRightLink : Entity
{
    public int UserRoleId { get; set; }

    public int AppRightId { get; set; }

    public virtual AppUserRight AppRight { get; set; }

    public virtual AppUserRole UserRole { get; set; }
}
