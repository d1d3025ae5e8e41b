using ErrorOr;

namespace LanriNor.Mobile.Service.Application.Services;

/// <summary>
/// Performs application domain initialization.
/// </summary>
public interface IInitializationService
{
    /// <summary>
    /// Migrates the RMP database.
    /// </summary>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>A task that represents the asynchronous operation. This task will never contains an error.</returns>
    Task<ErrorOr<Success>> MigrateRmpDatabaseSchemaAsync(CancellationToken cancellationToken = default);

    /// <summary>
    /// Initializes the dashboards.
    /// </summary>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>A task that represents the asynchronous operation. This task will never contains an error.</returns>
    Task<ErrorOr<Success>> InitializeDashboardsAsync(CancellationToken cancellationToken = default);


    /// <summary>
    /// Perform one time data migration.
    /// </summary>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>A task that represents the asynchronous operation. This task will never contains an error.</returns>
    Task<ErrorOr<Success>> DoDataMigrationsAsync(CancellationToken cancellationToken = default);


    /// <summary>
    /// Configures the default path settings for image and Excel files.
    /// </summary>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>A task that represents the asynchronous operation. This task will never contains an error.</returns>
    Task<ErrorOr<Success>> ConfigureFolderPathDefaultsAsync(CancellationToken cancellationToken = default);

    /// <summary>
    /// Deploys sound files from the Sound directory in the settings table. 
    /// </summary>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>A task that represents the asynchronous operation. This task will never contains an error.</returns>
    Task<ErrorOr<Success>> DeploySoundFilesAsync(CancellationToken cancellationToken = default);
}
