/*
 * A dashboard with a route path, default name, description and display order inside one
 * DashboardCategoryV2, plus custom settings and role permissions.
 */
namespace LanriNor.Mobile.Shared.Domain.Entities.Web.DashboardVer2;
using System.Text.Json.Serialization;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

public class DashboardV2 : AuditEntityBase
{
	/// <summary>
	/// Each new instance draws a fresh Guid; any value assigned afterwards replaces it.
	/// </summary>
	public Guid UniqueId { get; set; } = Guid.NewGuid();  
	public string RoutePath { get; set; } = string.Empty;  
	public string? Description { get; set; } 
	public int DisplayOrder { get; set; } = 0;  
	public int DashboardCategoryId { get; set; }
	[JsonIgnore] public DashboardCategoryV2? DashboardCategory { get; set; }

	public string DefaultName { get; set; } = string.Empty;

	public ICollection<ConfigurationSetting> CustomSettings { get; set; }
		= new List<ConfigurationSetting>();

	public ICollection<DashboardPermission> Permissions { get; set; } 
		= new List<DashboardPermission>();

}
