/*
 * Reads the application settings section, builds two SQL Server connection strings, and registers
 * the two EF Core contexts, the infrastructure services, the repositories and the JSON serializer
 * in the dependency injection container. Bad retry settings are replaced with defaults, and the
 * stored database password is decrypted before it goes into either connection string. Both
 * contexts share the same retry policy and console logging. The raw connection strings are also
 * registered as keyed strings for code that needs them directly. The method returns the same
 * collection, so calls can be chained.
 */
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using LanriNor.Mobile.Service.Application;
using LanriNor.Mobile.Service.Application.Repositories;
using LanriNor.Mobile.Service.Application.Serialization;
using LanriNor.Mobile.Service.Application.Services;
using LanriNor.Mobile.Service.Domain.Settings;
using LanriNor.Mobile.Service.Infrastructure.Persistence;
using LanriNor.Mobile.Service.Infrastructure.Persistence.Repositories;
using LanriNor.Mobile.Service.Infrastructure.Serialization;
using LanriNor.Mobile.Service.Infrastructure.Services;
using LanriNor.Mobile.Shared.Infrastructure;
using SqlServerStandIn;

namespace LanriNor.Mobile.Service.Infrastructure;

public static class ServiceCollectionExtensions
{
    /// <summary>
    /// Expects the AppSettings section to be present; if it is missing, Get returns null and the
    /// first property read throws.
    /// </summary>
    public static IServiceCollection AddInfrastructure(this IServiceCollection services,
                                                       IConfiguration configuration)
    {
        var appSettings = configuration.GetSection(AppSettings.ConfigurationSectionName).Get<AppSettings>();
        
        var dbMaxRetryCount = appSettings.DbMaxRetryCount;
        
        // Only negative values are replaced, so 0 stays 0 and turns off retries even when
        // resilience is enabled; for example, -1 becomes 2.
        if (dbMaxRetryCount < 0)
        {
            dbMaxRetryCount = 2;
        }
        
        var dbMaxRetryDelayInSec = appSettings.DbMaxRetryDelayInSec;
        
        // The same rule applies to the delay: -3 becomes 5 seconds and 0 is kept as given.
        if (dbMaxRetryDelayInSec < 0)
        {
            dbMaxRetryDelayInSec = 5;
        }
        
        var decryptedPassword = appSettings.DbUserPassword;

        // A null or empty password is passed through unchanged, so integrated-security setups with
        // no password skip decryption. Any other value must be in the encrypted form that
        // AesDecrypt accepts.
        if (!string.IsNullOrEmpty(decryptedPassword))
        {
            decryptedPassword =
                AesCryptography.AesDecrypt("<db-password-key>", appSettings.DbUserPassword);
        }
        
        // This local function captures appSettings and decryptedPassword, so both catalogs use the
        // same server, user, password and security options and differ only in InitialCatalog.
        string GetConnectionString(string dbCatalog)
        {
            // If StandInDatabase returns a connection string for this server and catalog, that
            // string is used as is and none of the settings below apply.
            if (StandInDatabase.TryGetConnectionString(appSettings.DbServer, dbCatalog, out var standInConnectionString))
            {
                return standInConnectionString;
            }

            // Encrypt depends on StrictSecurity: Strict when it is true, Optional when it is
            // false. TrustServerCertificate is set to true in both cases.
            var connectionStringBuilder = new SqlConnectionStringBuilder
            {
                DataSource = appSettings.DbServer,
                UserID = appSettings.DbUser,
                Password = decryptedPassword,
                InitialCatalog = dbCatalog,
                IntegratedSecurity = appSettings.DbIsIntegratedSecurity,
                TrustServerCertificate = true,
                Encrypt = appSettings.StrictSecurity ? SqlConnectionEncryptOption.Strict : SqlConnectionEncryptOption.Optional
            };

            return connectionStringBuilder.ConnectionString;
        }

        // The WT catalog feeds WTDataDbContext and the keyed string "WTData". DbCatalog feeds
        // WTRmpDbContext and "WTWebData".
        var wtCatalogConnectionString = GetConnectionString(appSettings.DbWTCatalog);
        var webConnectionString = GetConnectionString(appSettings.DbCatalog);
        
        // This static value is set on every call to AddInfrastructure, so a later call replaces it
        // for the whole process.
        WTDataDbContext.ConnectionString = wtCatalogConnectionString;

        // AddDbContext registers the context as scoped by default. LogTo writes SQL and other
        // Information-level EF events to the console, and EnableDetailedErrors adds more detail to
        // query exceptions.
        services.AddDbContext<WTDataDbContext>(
            config => config.UseSqlServerOrStandIn(wtCatalogConnectionString, sqlOptions =>
                        {
                            if (appSettings.DbAllowResilience)
                            {
                                // Retries happen only when DbAllowResilience is true. The null
                                // argument adds no SQL error numbers beyond the provider's default
                                // list of transient errors.
                                sqlOptions.EnableRetryOnFailure(dbMaxRetryCount, TimeSpan.FromSeconds(dbMaxRetryDelayInSec), null);
                            }
                        })
                        .LogTo(Console.WriteLine, LogLevel.Information)
                        .EnableDetailedErrors());
        
        services.AddDbContext<WTRmpDbContext>(
            config => config.UseSqlServerOrStandIn(webConnectionString, sqlOptions =>
                        {
                            if (appSettings.DbAllowResilience)
                            {
                                sqlOptions.EnableRetryOnFailure(dbMaxRetryCount, TimeSpan.FromSeconds(dbMaxRetryDelayInSec), null);
                            }
                            // Only WTRmpDbContext keeps its migration history in this custom
                            // table, so its migrations are tracked apart from any history in the
                            // default table.
                            sqlOptions.MigrationsHistoryTable("__EFMigrationsHistory_cSharp");
                        })
                        .LogTo(Console.WriteLine, LogLevel.Information)
                        .EnableDetailedErrors());
        
        // Consumers resolve these strings by key, for example with FromKeyedServices("WTData").
        // The keys must match exactly.
        services.AddKeyedSingleton<string>("WTData", wtCatalogConnectionString);
        services.AddKeyedSingleton<string>("WTWebData", webConnectionString);

        // Application-layer registrations are added here. When a service type is registered more
        // than once, the later registration wins for single-instance resolution.
        services.AddApplication(configuration);
        
        services.AddScoped<IAccountService, AccountService>();
        services.AddScoped<ICncPermissionService, CncPermissionService>();
        
        // User Services 
        services.AddScoped<IProcessService, ProcessServiceV1>();
        services.AddScoped<ILogisticsService, LogisticsService>();
        services.AddScoped<IWtCoreService, WtCoreService>();
        
        // Analysis Service
        services.AddScoped<ILogisticsAnalysisService, LogisticsAnalysisService>();
        
        // Admin Services
        services.AddScoped<IPermissionServiceV1, PermissionServiceV1>();
        services.AddScoped<IPermissionServiceV2, PermissionServiceV2>();
        
        // Transaction Services
        services.AddScoped<ITransactionService, TransactionService>();
        services.AddScoped<IToolService, ToolService>();
        services.AddScoped<IToolListService, ToolListService>();
        
        // CNC Service
        services.AddScoped<ICncService, CncService>();
        
        // Dashboard Services
        services.AddScoped<IDashboardServiceV1, DashboardServiceV1>();
        services.AddScoped<IDashboardServiceV2, DashboardServiceV2>();
        
        // Reports
        services.AddScoped<ITransactionReportService, TransactionReportService>();
        
        // System Services
        services.AddScoped<ISystemService, SystemService>();
        services.AddScoped<IClassService, ClassService>();
        services.AddScoped<ICustomDataService, CustomDataService>();
        services.AddScoped<IConfigService, ConfigService>();
        services.AddScoped<ISoundService, SoundService>();
        services.AddScoped<IExternalProcessService, ExternalProcessService>();
        services.AddScoped<IGridExtensionService, GridExtensionService>();
        services.AddScoped<IGridFiltersService, GridFiltersService>();
        // This is the only grid service registered as a singleton. It must not take a scoped
        // dependency, such as a repository or DbContext, in its constructor, or scope validation
        // rejects it.
        services.AddSingleton<IGridFiltersMappingService, GridFiltersMappingService>();
        
        // Singletons
        services.AddSingleton<IEfCoreMigrationService, EfCoreMigrationService>();
        services.AddSingleton<IInitializationService, InitializationService>();
        
        // CRM
        services.AddScoped<ICostCenterRepository, CostCenterRepository>();
        services.AddScoped<ISiteRepository, SiteRepository>();
        services.AddScoped<ISupplierRepository, SupplierRepository>();
        services.AddScoped<ITransactionRepository, TransactionRepository>();
        
        services.AddScoped<ICostCenterTypeRepository, CostCenterTypeRepository>();
        
        services.AddScoped<IActionTypeRepository, ActionTypeRepository>();
        services.AddScoped<ITransactionTypeRepository, TransactionTypeRepository>();
        services.AddScoped<ILocationRepository, LocationRepository>();
        
        services.AddScoped<IToolDuploRepository, ToolDuploRepository>();
        
        services.AddScoped<IJobRepository, JobRepository>();
        services.AddScoped<IJobStepRepository, JobStepRepository>();
        services.AddScoped<IJobStatusRepository, JobStatusRepository>();
        
        services.AddScoped<IWtDataRepository, WtDataRepository>();
        
        services.AddScoped<IAppSettingRepository, AppSettingRepository>();
        
        services.AddScoped<IRcstateRepository, RcstateRepository>();
        
        services.AddScoped<IMachineRepository, MachineRepository>();
        services.AddScoped<ISitePartRepository, SitePartRepository>();
        services.AddScoped<ICncRepository, CncRepository>();
        
        services.AddScoped<IDashboardRepositoryV1, DashboardRepositoryV1>();
        services.AddScoped<IDashboardRepositoryV2, DashboardRepositoryV2>();
        
        services.AddScoped<IPermissionRepository, PermissionRepository>();
        
        services.AddScoped<ILocationTypeRepository, LocationTypeRepository>();
        services.AddScoped<ILocationPlaceRepository, LocationPlaceRepository>();

        services.AddScoped<IJobMasterRepository, JobMasterRepository>();
        
        services.AddScoped<ICustomDataRepository, CustomDataRepository>();
        services.AddScoped<IDataPathRepository, DataPathRepository>();
        services.AddScoped<IConfigRepository, ConfigRepository>();
        services.AddScoped<IGridExtensionRepository, GridExtensionRepository>();
        services.AddScoped<IGridFiltersRepository, GridFiltersRepository>();

        // Transient, so each resolution gets a new JsonSerialization instance.
        services.AddTransient<IJsonSerialization, JsonSerialization>();
        
        return services;
    }
}
