/*
 * Shared column length limits; the category mapping uses 50 for names and 2000 for descriptions.
 */
namespace LanriNor.Mobile.Service.Infrastructure.RmpEntityConfigs.DashboardVer2;

static class DbConsts
{
    public const int ShortStringMaxLength = 50;
    public const int MediumStringMaxLength = 100;
    public const int LongStringMaxLength = 500;
    public const int ExtraLongStringMaxLength = 2000;
}
