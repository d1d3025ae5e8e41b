/*
 * Holds one named setting as an immutable string pair compared by value.
 */
namespace LanriNor.Mobile.Shared.Domain.Entities.Web.DashboardVer2;

public record ConfigurationSetting(string Name, string Value);
