/*
 * Binds SystemSettings to its configuration section and registers SystemSettingsValidator, so
 * ValidateOnStart makes invalid settings fail when the host starts rather than on first use.
 */
using Microsoft.Extensions.Options;
using LanriNor.Mobile.Client.Starter.Application.Validators;
using LanriNor.Mobile.Client.Starter.Models;

namespace LanriNor.Mobile.Client.Starter.Extensions;

public static class ServiceCollectionExtensions
{
    public static IServiceCollection AddClientConfiguration(this IServiceCollection services, IConfiguration configuration)
    {
        services.AddOptions<SystemSettings>().Bind(configuration.GetSection(SystemSettings.ConfigurationSectionName)).ValidateOnStart();
        services.AddSingleton<IValidateOptions<SystemSettings>, SystemSettingsValidator>();
        return services;
    }
}
