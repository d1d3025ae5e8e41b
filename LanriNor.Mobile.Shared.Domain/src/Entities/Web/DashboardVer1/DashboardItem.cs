/*
 * An item of a dashboard that names a widget by WidgetGuid and holds its own and the widget's
 * configuration strings.
 */
namespace LanriNor.Mobile.Shared.Domain.Entities.Web.DashboardVer1;

[Obsolete("Old F# Dashboard")]
public class DashboardItem : EntityBase
{
	public string? Name { get; set; }
	public string? Configuration { get; set; }
	public Guid WidgetGuid { get; set; }
	public string? WidgetConfiguration { get; set; } 

	public int DashboardId { get; set; }
	public Dashboard? Dashboard { get; set; }
}
