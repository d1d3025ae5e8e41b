/*
 * Bit-flag helpers that test, set and clear DashboardRights values with bitwise operators,
 * returning new values.
 */
namespace LanriNor.Mobile.Shared.Domain.Models.DashboardV2;

public static class DashboardRightsExtensions
{
    /// <summary>
    /// True only when every bit of right is set; a zero right always returns true.
    /// </summary>
    public static bool HasRight(this DashboardRights rights, DashboardRights right)
        => (rights & right) == right;

    public static DashboardRights AddRight(this DashboardRights rights, DashboardRights right)
        => rights | right;

    public static DashboardRights RemoveRight(this DashboardRights rights, DashboardRights right)
        => rights & ~right;
}
