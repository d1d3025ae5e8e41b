/*
 * What a permission applies to: a category, a dashboard, or the right to change permissions.
 */
namespace LanriNor.Mobile.Service.Domain.Models.Permissions.Dto;

public enum PermissionTargetEnum
{
	Category,
	Dashboard,
	ModifyPermission
}
