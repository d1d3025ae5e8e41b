/*
 * A nesting dashboard category: Parent points up, Items holds child categories and Dashboards
 * holds its dashboards.
 */
namespace LanriNor.Mobile.Shared.Domain.Entities.Web.DashboardVer1;
using System.Text.Json.Serialization;

[Obsolete("Old F# Dashboard")]
public class DashboardCategory : AuditEntityBase
{
	public string? Name { get; set; }
	public string? Color { get; set; }
	public string? Description { get; set; }
	public int? ParentId { get; set; }
	public int? DefaultDashboardId { get; set; }
	public int Order { get; set; }

	/// <summary>
	/// JsonIgnore on Parent stops serialization from walking back up from a child, while Items
	/// still serializes downward.
	/// </summary>
	[JsonIgnore]
	public DashboardCategory? Parent { get; set; }
	public ICollection<DashboardCategory> Items { get; set; } =
		new List<DashboardCategory>();

	public ICollection<Dashboard> Dashboards { get; set; } =
		new List<Dashboard>();
}
