using ErrorOr;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Caching.Memory;
using LanriNor.Mobile.Service.Application.DTO.Web.DashboardVer2.QueryDTOs;
using LanriNor.Mobile.Service.Application.DTO.Web.DashboardVer2.RequestDTOs;
using LanriNor.Mobile.Service.Application.DTO.Web.DashboardVer2.ResponseDTOs;
using LanriNor.Mobile.Service.Application.Interfaces.Infrastructure;
using LanriNor.Mobile.Service.Infrastructure.DataContext.WebSettingContext;
using LanriNor.Mobile.Shared.Domain.Enums;

namespace LanriNor.Mobile.Service.Infrastructure.Services;

/// <summary>
/// Category with its dashboards and custom settings. Record equality compares the two collections
/// by reference, so separate lists with equal contents make instances unequal.
/// </summary>
internal record CategoryData(
    Guid UniqueId,
    string DefaultName,
    string? Description,
    int DisplayOrder,
    ICollection<DashboardData> Dashboards,
    ICollection<Shared.Domain.Entities.Web.DashboardVer2.ConfigurationSetting> CustomSettings);
/// <summary>
/// One dashboard inside CategoryData.Dashboards. Description is its only nullable field.
/// </summary>
internal record DashboardData(
    Guid UniqueId,
    string RoutePath,
    string DefaultName,
    string? Description,
    int DisplayOrder,
    ICollection<Shared.Domain.Entities.Web.DashboardVer2.ConfigurationSetting> CustomSettings);
