using Microsoft.Extensions.AmbientMetadata;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;

namespace LanriNor.Mobile.Client.Starter.Extensions;

/// <summary>
/// Provides extension methods for configuring application metadata in a <see cref="IHostApplicationBuilder"/>.
/// </summary>
public static class ApplicationMetadataExtensions
{
    /// <summary>
    /// Adds and configures <see cref="ApplicationMetadata"/> in the host application builder's service collection.
    /// </summary>
    /// <param name="builder">The host application builder.</param>
    /// <param name="metadata">The metadata instance containing application name and build version.</param>
    public static void AddApplicationMetadata(this IHostApplicationBuilder builder, ApplicationMetadata metadata)
    {
        // The caller's instance is also updated, so it carries the host environment name after
        // this call.
        metadata.EnvironmentName = builder.Environment.EnvironmentName;
        
        // The registered options copy name and version from the supplied instance when they are
        // configured, so it must already hold them.
        builder.Services.AddApplicationMetadata(x =>
        {
            x.ApplicationName = metadata.ApplicationName;
            x.BuildVersion = metadata.BuildVersion;
            // Taken from the builder rather than the metadata instance, so the host environment
            // always wins.
            x.EnvironmentName = builder.Environment.EnvironmentName;
        });
    }
}
