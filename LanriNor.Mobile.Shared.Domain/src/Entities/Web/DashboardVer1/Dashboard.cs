using System.Text.Json.Serialization;

namespace LanriNor.Mobile.Shared.Domain.Entities.Web.DashboardVer1;
/// <summary>
/// Kept only for the older dashboard model; use DashboardVer2 for new work.
/// </summary>
[Obsolete("Old F# Dashboard")]
public class Dashboard : AuditEntityBase
{
	public string? Name { get; set; }
	public string? Description { get; set; }
	public string? Configuration { get; set; }
	public int Order { get; set; }

	public List<DashboardItem> DashboardItems { get; set; } = new List<DashboardItem>();

	public int DashboardCategoryId { get; set; }
	/// <summary>
	/// Marked JsonIgnore, so serializing a dashboard together with its category and the
	/// category's Dashboards does not form a cycle.
	/// </summary>
	[JsonIgnore]
	public DashboardCategory? DashboardCategory { get; set; }
}
