using ErrorOr;
using Microsoft.AspNetCore.OData.Query;
using LanriNor.Mobile.Service.Application.Dtos.OData;
using LanriNor.Mobile.Service.Ipc.Interfaces;
using LanriNor.Mobile.Shared.Domain.Dtos.System;
using LanriNor.Mobile.Shared.Domain.Entities.Data;
using LanriNor.Mobile.Shared.Settings;

namespace LanriNor.Mobile.Service.Application.Services;

/// <summary>
/// Service for access to configuration and settings.
/// </summary>
public interface ISystemService
{
    /// <summary>
    /// Retrieves the LanriNor properties.
    /// </summary>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>A task that represents the asynchronous operation. The task result contains the <see cref="WtData"/>.</returns>
    Task<WtData> GetWTDataAsync(CancellationToken cancellationToken = default);

    /// <summary>
    /// Retrieves a list of settings after OData query execution and returns them as an <see cref="ODataResult"/> paged object.
    /// </summary>
    /// <param name="options">The OData query options. It can filter, sort, paging the query.</param>
    /// <returns>A task that represents the asynchronous operation. The task result contains <see cref="ODataResult"/>.</returns>
    Task<ErrorOr<ODataResult>> GetSettingsAsync(ODataQueryOptions<AppSetting> options);

    /// <summary>
    /// Retrieves the LanriNor exe file path.
    /// </summary>
    /// <returns>An error or the exe file path.</returns>
    ErrorOr<string> GetLanriNorExePath();

    /// <summary>
    /// Gets the LanriNor version.
    /// </summary>
    /// <remarks>
    /// The returned information includes major and minor version,
    /// build revision and date time.
    /// </remarks>
    /// <returns>An error or a <see cref="FileVersionInfoDto"/>.</returns>
    ErrorOr<FileVersionInfoDto> GetLanriNorVersion();

    /// <summary>
    /// Retrieves the current LanriNor path settings.
    /// </summary>
    /// <returns>An error or <see cref="UserFolders"/>.</returns>
    ErrorOr<UserFolders> GetUserFolders();

    /// <summary>
    /// Checks if the given folder exists. If it doesn't create it.
    /// </summary>
    /// <param name="folderPath">The folder to check for existence.</param>
    /// <returns>An error or success.</returns>
    ErrorOr<Success> CheckUserFolderExists(string folderPath);

    /// <summary>
    /// Updates LanriNor path settings in the database and updates its client by sending a message over the pipe to LanriNor core.
    /// </summary>
    /// <remarks>
    /// The pipe message are needed to update the running LanriNor client.
    /// </remarks>
    /// <param name="userFolders">The user folders to save.</param>
    /// <param name="lanriNorEnvService">The service which sends a message over the pipe to LanriNor core.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>A task that represents the asynchronous operation. The task result contains <see cref="Updated"/> or an error.</returns>
    Task<ErrorOr<Updated>> UpdateUserFoldersAsync(UserFolders userFolders, ILanriNorEnvService lanriNorEnvService, CancellationToken cancellationToken = default);
}
