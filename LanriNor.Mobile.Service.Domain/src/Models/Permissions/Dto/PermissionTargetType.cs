/*
 * Lists target kinds for the obsolete permission model, numbered from zero.
 */
namespace LanriNor.Mobile.Service.Domain.Models.Permissions.Dto;

[Obsolete("Old F# permission model")]
public enum PermissionTargetType
{
    Category = 0,
    Dashboard = 1,
    ModifyPermission = 2
}
