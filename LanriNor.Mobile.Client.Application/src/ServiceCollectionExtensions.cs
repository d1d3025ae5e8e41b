/*
 * Registers the application's services: retry settings bound from their configuration section and
 * checked by their validator, plus one shared NaviPanelState.
 */
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;
using LanriNor.Mobile.Client.Domain.Models;
using LanriNor.Mobile.Client.Domain.Settings;
using LanriNor.Mobile.Client.Application.Settings.Validations;

namespace LanriNor.Mobile.Client.Application;

public static class ServiceCollectionExtensions
{
	public static IServiceCollection AddApplication(this IServiceCollection services, IConfiguration configuration)
	{
		services.AddSingleton<IValidateOptions<HttpRetryPolicySettings>, HttpRetryPolicySettingsValidation>();
		// ValidateOnStart runs the registered validator when the host starts, so negative values
		// fail there instead of at first use.
		services
			.AddOptions<HttpRetryPolicySettings>()
			.Bind(configuration.GetSection(HttpRetryPolicySettings.ConfigurationSectionName))
			.ValidateOnStart();

		services.AddSingleton<NaviPanelState>();

		return services;
	}
}
