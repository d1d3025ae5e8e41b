using Microsoft.Extensions.DependencyInjection;
using LanriNor.Mobile.Client.Docs.Application.NavEvents;
using LanriNor.Mobile.Client.Docs.Infrastructure.NavEvents;

namespace LanriNor.Mobile.Client.Docs;

/// <summary>
/// Service collection extension class.
/// </summary>
public static class ServiceCollectionExtension
{
    /// <summary>
    /// Services registration extension.
    /// </summary>
    /// <param name="services">The service collection.</param>
    /// <returns>The service collection.</returns>
    public static IServiceCollection AddDocumentSite(
        this IServiceCollection services)
    {
        // Scoped so that the layout and the pages in one circuit share the same event instance; a
        // singleton would broadcast navigation across users.
        services.AddScoped<INavEvent, NavEvent>();

        return services;
    }
}
