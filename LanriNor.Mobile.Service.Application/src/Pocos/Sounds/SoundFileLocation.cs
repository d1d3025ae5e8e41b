/*
 * Holds a sound file's full path and content type, both empty by default.
 */
namespace LanriNor.Mobile.Service.Application.Pocos.Sounds;

public sealed class SoundFileLocation
{
    public string FullPath { get; init; } = string.Empty;
    public string ContentType { get; init; } = string.Empty;
}
