/*
 * Carries a dashboard category as a record: audit stamps, name, description and sort order, plus
 * its configuration settings and child dashboards.
 */
using System;
using System.Collections.Generic;
using LanriNor.Mobile.Shared.Domain.Entities.Web.DashboardVer2;
namespace LanriNor.Mobile.Shared.Domain.Dtos.Dashboard.V2;

public record DashboardCategoryDto
{
    public int Id { get; set; }
    public string CreatedBy { get; set; }
    public DateTime CreatedTime { get; set; } = DateTime.UtcNow;
    public string UpdatedBy { get; set; }
    public DateTime UpdatedTime { get; set; } = DateTime.UtcNow;

    public string DefaultName { get; set; } = string.Empty;
    public string Description { get; set; }
    public int DisplayOrder { get; set; }

    /// <summary>
    /// Each instance gets a fresh Guid unless one is assigned, kept apart from the numeric Id.
    /// </summary>
    public Guid UniqueId { get; set; } = Guid.NewGuid();

    public ICollection<ConfigurationSetting> CustomSettings { get; set; } =
        new List<ConfigurationSetting>();

    /// <summary>
    /// Starts as an empty list rather than null; record equality compares this collection by
    /// reference, not by its contents.
    /// </summary>
    public ICollection<DashboardDto> Dashboards { get; set; } = new List<DashboardDto>();
}
