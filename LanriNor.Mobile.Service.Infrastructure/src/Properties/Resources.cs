/*
 * Exposes three embedded sounds as byte arrays. Each property access reads the resource from the
 * assembly manifest again and returns a new array.
 */
namespace LanriNor.Mobile.Service.Infrastructure.Properties;

/// <summary>
/// The notification sounds shipped in this assembly (silent placeholders).
/// </summary>
internal static class Resources
{
    internal static byte[] Error => Read(nameof(Error));
    internal static byte[] Success => Read(nameof(Success));
    internal static byte[] Warning => Read(nameof(Warning));

    private static byte[] Read(string name)
    {
        // The resource name is the class namespace, the member name and ".mp3", e.g. Error gives
        // "LanriNor.Mobile.Service.Infrastructure.Properties.Error.mp3"; if no such resource
        // exists, the stream is null and CopyTo throws.
        using var stream = typeof(Resources).Assembly.GetManifestResourceStream($"{typeof(Resources).Namespace}.{name}.mp3")!;
        using var memory = new MemoryStream();
        stream.CopyTo(memory);
        return memory.ToArray();
    }
}
