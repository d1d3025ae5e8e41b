/*
 * Declares the client contract for system-level reads and user folder updates: language, title,
 * external logo, settings, translations, WtData, app settings, executable path, version, and user
 * folders. Every member except InvalidateSettingsCache is asynchronous and returns an ErrorOr
 * result, so failures arrive inside the returned value.
 */
using ErrorOr;
using LanriNor.Mobile.Client.Application.Http.OData;
using LanriNor.Mobile.Shared.Domain.Dtos.System;
using LanriNor.Mobile.Shared.Domain.Entities.Data;
using LanriNor.Mobile.Shared.Settings;

namespace LanriNor.Mobile.Client.Application.Features.RemoteApis;

public interface ISystemApi
{
    void InvalidateSettingsCache();

    Task<ErrorOr<string>> GetLangAsync(CancellationToken cancellationToken = default);

    Task<ErrorOr<string>> GetTitleAsync(CancellationToken cancellationToken = default);


    Task<ErrorOr<string>> GetExternalLogoAsync(CancellationToken cancellationToken = default);


    Task<ErrorOr<SettingsDto>> GetSettingsAsync(CancellationToken cancellationToken = default);


    /// <summary>
    /// Each entry is a named tuple pairing a language with its text.
    /// </summary>
    Task<ErrorOr<ICollection<(string lang, string text)>>> GetTranslationsAsync(
        CancellationToken cancellationToken = default);

    Task<ErrorOr<WtData>> GetWTDataAsync(CancellationToken cancellationToken = default);


    /// <summary>
    /// The only OData list call here; it takes optional ODataRequest options and wraps AppSetting
    /// entities in ODataResponse.
    /// </summary>
    Task<ErrorOr<ODataResponse<AppSetting>>> GetWTAppSettingsAsync(
        ODataRequest? request = null,
        CancellationToken cancellationToken = default);


    Task<ErrorOr<string>> GetLanriNorExePathAsync(CancellationToken cancellationToken = default);

    Task<ErrorOr<string>> GetLanriNorVersionAsync(CancellationToken cancellationToken = default);


    Task<ErrorOr<UserFolders>> GetUserFoldersAsync(CancellationToken cancellationToken = default);

    /// <summary>
    /// Existence is reported as Success or errors rather than a bool, so a missing folder can only
    /// surface as an error; the name also lacks the Async suffix used elsewhere.
    /// </summary>
    Task<ErrorOr<Success>> CheckUserFolderExists(string folderPath, CancellationToken cancellationToken = default);

    /// <summary>
    /// Returns the ErrorOr Updated marker, which carries no data beyond the error state.
    /// </summary>
    Task<ErrorOr<Updated>> UpdateUserFoldersAsync(UserFolders userFolders,
        CancellationToken cancellationToken = default);
}
