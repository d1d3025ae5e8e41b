/*
 * Flat, settable form of a permission: role id, Right number, target type and optional target id;
 * marked obsolete.
 */
namespace LanriNor.Mobile.Service.Domain.Models.Permissions.Dto;

[Obsolete("Old F# permission model")]
public class PermissionDto
{
    public int RoleId { get; set; }
    public int Right { get; set; }
    public PermissionTargetType Target { get; set; }
    public int? TargetId { get; set; }
}
