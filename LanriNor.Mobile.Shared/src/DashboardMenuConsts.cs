/*
 * Key names for the properties of a dashboard menu entry: translation id, selected and normal
 * colours, admin menu, icon class, nickname and icon. Lookups match these exact strings, so
 * renaming a value breaks any lookup that uses the old name.
 */
namespace LanriNor.Mobile.Shared
{
    public static class DashboardMenuConsts
    {
        public const string TranslationKey        = "TranslationId";
        public const string SelectedForeColorKey  = "SelectedForeColor";
        public const string SelectedBackColorKey  = "SelectedBackColor";
        public const string ForeColorKey          = "ForeColor";        
        public const string AdminMenuKey          = "AdminMenu";
        public const string IconClassKey          = "IconClass";
        public const string NickNameKey           = "Nickname";
        public const string IconKey               = "Icon";

    }
}
