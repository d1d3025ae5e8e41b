/*
 * Registers five settings types, each bound to a configuration section with its own validator, and
 * validated when the host starts rather than at first use.
 */
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;
using LanriNor.Mobile.Service.Application.Settings.Validation;
using LanriNor.Mobile.Service.Domain.Settings;
using LanriNor.Mobile.Shared.Settings;

namespace LanriNor.Mobile.Service.Application;

public static class ServiceCollectionExtensions
{
    public static IServiceCollection AddApplication(this IServiceCollection services, IConfiguration configuration)
    {
        // Each validator is a singleton that the options system runs whenever it builds the bound
        // value.
        services.AddSingleton<IValidateOptions<AppSettings>, AppSettingsValidation>();
        services.AddOptions<AppSettings>()
           .Bind(configuration.GetRequiredSection(AppSettings.ConfigurationSectionName))
           .ValidateOnStart();

        services.AddSingleton<IValidateOptions<TokenSettings>, TokenSettingsValidation>();
        services.AddOptions<TokenSettings>()
           .Bind(configuration.GetRequiredSection(TokenSettings.ConfigurationSectionName))
           .ValidateOnStart();

        services.AddSingleton<IValidateOptions<UserFolders>, UserFoldersValidation>();
        services.AddOptions<UserFolders>()
           .Bind(configuration.GetRequiredSection(UserFolders.ConfigurationSectionName))
           .ValidateOnStart();

        services.AddSingleton<IValidateOptions<GridExtensionSettings>, GridExtensionSettingsValidation>();
        services.AddOptions<GridExtensionSettings>()
           .Bind(configuration.GetSection("GridExtensions"))
           .ValidateOnStart();

        services.AddSingleton<IValidateOptions<GridFilterSettings>, GridFilterSettingsValidation>();
        services.AddOptions<GridFilterSettings>()
           .Bind(configuration.GetSection("GridFilters"))
           .ValidateOnStart();

        return services;
    }
}
