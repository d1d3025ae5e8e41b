/*
 * Joins a user to a role by their ids, with a nullable reference to each.
 */
namespace LanriNor.Mobile.Shared.Domain.Entities.Data;

public class AppUserRoleLink : Entity
{
    public int AppUserId { get; set; }

    public int UserRoleId { get; set; }

    public virtual AppUser? AppUser { get; set; }

    public virtual AppUserRole? UserRole { get; set; }
}
