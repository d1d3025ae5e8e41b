namespace LanriNor.Mobile.Shared.Domain.Dtos.Sounds;

/// <summary>
/// One entry of the "soundFiles" setting: the sound file id and the content type it was uploaded
/// with.
/// </summary>
public class SoundFileEntry
{
    public int Id { get; set; }

    public string Format { get; set; } = string.Empty;
}
