/*
 * Grants role RoleId an integer Right on a Target and TargetId, both strings; UpdateddBy defaults
 * to "-".
 */
namespace LanriNor.Mobile.Shared.Domain.Entities.Web.DashboardVer1;

[Obsolete("Old F# Dashboard Permissions")]
public class Permission : AuditEntityBase
{
	public int RoleId { get; set; }
	public string? Target { get; set; }
	public string? TargetId { get; set; }
	public int Right { get; set; }
    public string? UpdateddBy { get; set; } = "-";
}
