/*
 * Stamps the host environment name onto the supplied metadata object, then registers application
 * metadata services using its application name, build version and that environment.
 */
using Microsoft.Extensions.AmbientMetadata;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;

namespace LanriNor.Mobile.Service.API.Extensions;

public static class ApplicationMetadataExtensions
{
    public static void AddApplicationMetadata(this IHostApplicationBuilder builder, ApplicationMetadata metadata)
    {
        // This writes to the caller's instance, so the object passed in also holds the environment
        // name after the call.
        metadata.EnvironmentName = builder.Environment.EnvironmentName;

        builder.Services.AddApplicationMetadata(x =>
        {
            x.ApplicationName = metadata.ApplicationName;
            x.BuildVersion = metadata.BuildVersion;
            x.EnvironmentName = builder.Environment.EnvironmentName;
        });
    }
}
