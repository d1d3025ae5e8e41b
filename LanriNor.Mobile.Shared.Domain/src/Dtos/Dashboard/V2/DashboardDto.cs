/*
 * Carries one dashboard as a record with audit stamps, route path, name, sort order, settings and
 * the Id of its owning category.
 */
using System;
using System.Collections.Generic;
using LanriNor.Mobile.Shared.Domain.Entities.Web.DashboardVer2;

namespace LanriNor.Mobile.Shared.Domain.Dtos.Dashboard.V2;

public record DashboardDto
{
    public int Id { get; set; }

    /// <summary>
    /// An unset creator defaults to "SYSTEM" while UpdatedBy defaults to empty; both time stamps
    /// take UtcNow when the instance is built.
    /// </summary>
    public string CreatedBy { get; set; } = "SYSTEM";

    public DateTime CreatedTime { get; set; } = DateTime.UtcNow;

    public string UpdatedBy { get; set; } = String.Empty;

    public DateTime UpdatedTime { get; set; } = DateTime.UtcNow;

    public Guid UniqueId { get; set; } = Guid.NewGuid();

    public string RoutePath { get; set; } = String.Empty;

    public string DefaultName { get; set; } = String.Empty;

    public string? Description { get; set; }

    public int DisplayOrder { get; set; }

    public ICollection<ConfigurationSetting> CustomSettings { get; set; } =
        new List<ConfigurationSetting>();

    /// <summary>
    /// Refers to the owning category by its numeric Id only, with no object reference.
    /// </summary>
    public int DashboardCategoryId { get; set; }
}
