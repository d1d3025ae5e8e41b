namespace LanriNor.Mobile.Shared.Domain.Models.DashboardV2;

/// <summary>
/// Stored as bits 1..16 (the permission tables' check constraint); View and Read are one bit,
/// Admin holds them all.
/// </summary>
[Flags]
public enum DashboardRights
{
    Off = 0,
    View = 1,
    Read = View,
    Create = 2,
    Update = 4,
    Delete = 8,
    UpdateVisibility = 16,
    Admin = View | Create | Update | Delete | UpdateVisibility
}

public enum DashboardTypes
{
    Category,
    Dashboard
}
