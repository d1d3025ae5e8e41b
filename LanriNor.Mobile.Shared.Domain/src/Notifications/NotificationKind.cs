namespace LanriNor.Mobile.Shared.Domain.Notifications;

/// <summary>
/// The numeric value also names the sound file of each kind.
/// </summary>
public enum NotificationKind
{
    Normal = 0,
    LoadingCompleted = 1,
    Success = 2,
    Warning = 3,
    Error = 4
}
