/*
 * Registers the client's infrastructure services with the dependency injection container and then
 * hands the same collection to the application layer's registration, returning its result. The
 * registrations are a named HTTP client, HTTP and remote API services, local storage,
 * authentication, security, messaging, notifications and JSON serialization. Lifetimes differ by
 * service: the API clients and serializer are transient, authentication, security, messaging and
 * notification session services are scoped, and the policy provider and notification dispatcher
 * are singletons.
 */
using Forge.Wasm.BrowserStorages.Services.LocalStorage;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using LanriNor.Mobile.Client.Application;
using LanriNor.Mobile.Client.Application.Features;
using LanriNor.Mobile.Client.Application.Features.Notifications;
using LanriNor.Mobile.Client.Application.Features.RemoteApis;
using LanriNor.Mobile.Client.Application.Serialization;
using LanriNor.Mobile.Client.Infrastructure.Authentication;
using LanriNor.Mobile.Client.Infrastructure.Http;
using LanriNor.Mobile.Client.Infrastructure.Notifications;
using LanriNor.Mobile.Client.Infrastructure.RemoteAPIs;
using LanriNor.Mobile.Client.Infrastructure.Security;
using LanriNor.Mobile.Client.Infrastructure.Serialization;
using LanriNor.Mobile.Client.Infrastructure.Services;

namespace LanriNor.Mobile.Client.Infrastructure;

public static class ServiceCollectionExtensions
{
    /// <summary>
    /// The configuration is used only by the application layer's registration, and isWasm only
    /// decides how the named HTTP client's primary handler is built.
    /// </summary>
    public static IServiceCollection AddInfrastructure(this IServiceCollection services, IConfiguration configuration,
        bool isWasm)
    {
        // Register named HttpClient
        if (isWasm)
        {
            // In the browser the client keeps the default handler that the HTTP client factory
            // supplies.
            services.AddHttpClient("mobile-api");
        }
        else
        {
            // Outside the browser an explicit HttpClientHandler is set as the primary handler.
            // Both branches use the same client name, so code that asks the factory for
            // "mobile-api" gets whichever variant matched isWasm.
            services.AddHttpClient("mobile-api")
                .ConfigurePrimaryHttpMessageHandler(() => new HttpClientHandler());
        }

        // Register HTTP services
        services.AddTransient<IApiHttpService, ApiHttpService>();
        // As a singleton, one policy provider is shared by every transient ApiHttpService instance
        // for the lifetime of the container.
        services.AddSingleton<IApiHttpServicePolicyProvider, ApiHttpServicePolicyProvider>();

        // Register RemoteAPIs
        services.AddTransient<IAccountApi, AccountApi>();
        // Every remote API client below is transient, so each resolution creates a new instance.
        services.AddTransient<ICncApi, CncApi>();
        services.AddTransient<IConfigApi, ConfigApi>();
        services.AddTransient<ILogisticsApi, LogisticsApi>();
        services.AddTransient<IPermissionV2Api, PermissionV2Api>();
        services.AddTransient<IProcessApi, ProcessApi>();
        services.AddTransient<IToolsApi, ToolsApi>();
        services.AddTransient<IWtCoreApi, WtCoreApi>();
        services.AddTransient<IDashboardV2Api, DashboardV2Api>();
        services.AddTransient<IReportsApi, ReportsApi>();
        services.AddTransient<IReportApi, ReportApi>();
        services.AddTransient<ISystemApi, SystemApi>();
        services.AddTransient<ISoundsApi, SoundsApi>();
        services.AddTransient<IExternalProcessApi, ExternalProcessApi>();

        services.AddTransient<ICustomDataApi, CustomDataApi>();
        services.AddTransient<IGridExtensionDataApi, GridExtensionDataApi>();
        services.AddTransient<IGridFiltersApi, GridFiltersApi>();
        services.AddTransient<INotificationsApi, NotificationsApi>();

        // Register Storage Services
        services.AddForgeLocalStorageAsyncOnly();

        // Register Authentication Services
        // Register concrete type first, then map interfaces to it so that resolving either
        // interface returns the same instance and preserves the OnAuthenticationStateChanged
        // event subscription that components rely on for login redirect.
        services.AddScoped<JwtTokenAuthenticationStateProvider>();
        // Resolving through the factory returns the scope's existing concrete instance, whereas
        // mapping the interface directly to the type would build a second provider.
        services.AddScoped<IJwtTokenAuthenticationStateProvider>(sp => sp.GetRequiredService<JwtTokenAuthenticationStateProvider>());
        services.AddScoped<IAuthApiHttpService, AuthApiHttpService>();
        services.AddScoped<IAuthenticationService, AuthenticationService>();
        services.AddScoped<IAuthenticationApi, AuthenticationApi>();

        // Register Services
        services.AddScoped<IApplicationSecurity, ApplicationSecurity>();
        services.AddScoped<IMessagingService, MessagingService>();
        // Scoped, so the barcode service's cached config and OnConfigChanged subscribers are
        // shared within one scope.
        services.AddScoped<IBarcodeConfigService, BarcodeConfigService>();

        // Register Notifications
        services.AddScoped<IAccessTokenAccessor, AccessTokenAccessor>();
        services.AddScoped<INotificationRealtimeClient, NotificationRealtimeClient>();
        services.AddScoped<INotificationSession, NotificationSession>();
        // Register serializers
        services.AddTransient<IJsonSerialization, JsonSerialization>();

        // Registered as a singleton, so one dispatcher serves all scopes, unlike the scoped
        // notification session and realtime client.
        services.AddSingleton<INotificationDispatcher, NotificationDispatcher>();

        // Register Application layer
        return services.AddApplication(configuration);
    }
}
