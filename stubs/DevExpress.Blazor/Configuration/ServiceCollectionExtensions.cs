using Microsoft.Extensions.DependencyInjection;

namespace DevExpress.Blazor.Configuration;

public static class ServiceCollectionExtensions
{
    /// <summary>The stand-in components take no services.</summary>
    public static IServiceCollection AddDevExpressBlazor(this IServiceCollection services) => services;
}
