/*
 * Gives one role a DashboardRights value on one DashboardV2, View unless set; the Dashboard
 * reference is JsonIgnore so serializing a dashboard's permissions does not loop back.
 */
namespace LanriNor.Mobile.Shared.Domain.Entities.Web.DashboardVer2;
using System.Text.Json.Serialization;
using LanriNor.Mobile.Shared.Domain.Models.DashboardV2;

public class DashboardPermission : AuditEntityBase
{
	public int RoleId { get; set; }
	public DashboardRights Right { get; set; } = DashboardRights.View;
	public int DashboardId { get; set; }
	[JsonIgnore] public DashboardV2? Dashboard { get; set; }
}
