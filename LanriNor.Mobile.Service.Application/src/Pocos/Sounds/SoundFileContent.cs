/*
 * Holds a sound file's bytes and content type, both empty by default.
 */
namespace LanriNor.Mobile.Service.Application.Pocos.Sounds;

public sealed class SoundFileContent
{
    public byte[] Content { get; init; } = [];
    public string ContentType { get; init; } = string.Empty;
}
