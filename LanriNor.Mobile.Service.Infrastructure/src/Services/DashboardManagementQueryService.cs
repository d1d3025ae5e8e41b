/*
 * Declares positional records for dashboard categories and their nested dashboards, each carrying
 * display order and custom settings.
 */
using ErrorOr;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Caching.Memory;

namespace LanriNor.Mobile.Service.Infrastructure.Services;

/// <summary>
/// Record equality compares the collection members by reference, not by their contents.
/// </summary>
internal record CategoryData(
    Guid UniqueId,
    string DefaultName,
    string? Description,
    int DisplayOrder,
    ICollection<DashboardData> Dashboards,
    ICollection<Shared.Domain.Entities.Web.DashboardVer2.ConfigurationSetting> CustomSettings);
/// <summary>
/// Holds no reference back to its owning category.
/// </summary>
internal record DashboardData(
    Guid UniqueId,
    string RoutePath,
    string DefaultName,
    string? Description,
    int DisplayOrder,
    ICollection<Shared.Domain.Entities.Web.DashboardVer2.ConfigurationSetting> CustomSettings);
