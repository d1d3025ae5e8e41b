using LanriNor.Mobile.Shared.Domain.Notifications;

namespace LanriNor.Mobile.Shared.Domain.Dtos.Sounds;

/// <summary>
/// One sound file per notification kind, identified by the kind's value.
/// </summary>
public static class SoundConsts
{
    public static bool IsKnownSoundFileId(int id) => Enum.IsDefined(typeof(NotificationKind), id);

    public static bool IsAllowedAudioContentType(string? contentType) =>
        contentType != null && contentType.StartsWith("audio/", StringComparison.OrdinalIgnoreCase);
}
