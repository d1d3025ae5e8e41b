/*
 * User account data: an id, a name, a current password and a new password.
 */
namespace LanriNor.Mobile.Shared.Domain.Dtos.Users;

public class UserDto
{
    public int AppUserId { get; set; }
    public string? Name { get; set; }
    public string? Password { get; set; }
    public string? NewPassword { get; set; }
}
