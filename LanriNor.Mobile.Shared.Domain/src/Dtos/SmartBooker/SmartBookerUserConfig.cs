namespace LanriNor.Mobile.Shared.Domain.Dtos.SmartBooker;

/// <summary>
/// The part of a user's "smartbooker-user-config" the service reads. A config without the flag
/// keeps booking notifications on.
/// </summary>
public class SmartBookerUserConfig
{
    public bool AllowBookingNotifications { get; set; } = true;
}
