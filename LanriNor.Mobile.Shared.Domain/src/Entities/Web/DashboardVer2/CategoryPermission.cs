/*
 * Gives one role a DashboardRights value on one DashboardCategoryV2, View unless set. The back
 * reference is JsonIgnore, so serializing a category's permissions does not loop back.
 */
namespace LanriNor.Mobile.Shared.Domain.Entities.Web.DashboardVer2;

using System.Text.Json.Serialization;
using LanriNor.Mobile.Shared.Domain.Models.DashboardV2;

public class CategoryPermission: AuditEntityBase
{
    public int RoleId { get; set; }
    public DashboardRights Right { get; set; } = DashboardRights.View;
    public int DashboardCategoryId { get; set; }
    [JsonIgnore] public DashboardCategoryV2? DashboardCategory { get; set; }
}
