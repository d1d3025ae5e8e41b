/*
 * Exposes one ApplicationMetadata built from this assembly's name and informational version;
 * BuildVersion is null when the assembly lacks that attribute.
 */
using System.Reflection;

namespace LanriNor.Mobile.Client.Starter.Utils;

public static class ApplicationMetadata
{
    public static Microsoft.Extensions.AmbientMetadata.ApplicationMetadata Metadata { get; } = new()
    {
        ApplicationName = typeof(ApplicationMetadata).Assembly.GetName().Name!,
        BuildVersion = typeof(ApplicationMetadata).Assembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>()?.InformationalVersion,
    };
}
