/*
 * A dashboard category with a default name, description and display order. UniqueId gets a fresh
 * Guid on each new instance. It also holds custom settings, dashboards and role permissions.
 */
namespace LanriNor.Mobile.Shared.Domain.Entities.Web.DashboardVer2;

public class DashboardCategoryV2 : AuditEntityBase
{
	public string? Description { get; set; }
	public int DisplayOrder { get; set; } = 0;
	public Guid UniqueId { get; set; } = Guid.NewGuid();

	public string DefaultName { get; set; } = string.Empty;
	public ICollection<ConfigurationSetting> CustomSettings { get; set; }
		= new List<ConfigurationSetting>();

	public ICollection<DashboardV2> Dashboards { get; set; } =
		new List<DashboardV2>();

	public ICollection<CategoryPermission> Permissions { get; set; } = 
		new List<CategoryPermission>();

}
