/*
 * Wraps the server's System controller, covering language, title, logo, settings, translations,
 * application data, version and user folder paths. Each method builds a System/... URL with Flurl,
 * delegates to the shared IApiHttpService and returns its ErrorOr result. The two WT reads add a
 * query value taken from the base class cache entry keyed by SettingsCacheId.
 * InvalidateSettingsCache passes that same key to InvalidateCacheEntry, which links it to those
 * two reads. Only the logo call reshapes the response, encoding the downloaded bytes as Base64.
 */
#region Using

using ErrorOr;
using Flurl;
using LanriNor.Mobile.Client.Application.Features.RemoteApis;
using LanriNor.Mobile.Client.Application.Http.OData;
using LanriNor.Mobile.Client.Infrastructure.Extensions;
using LanriNor.Mobile.Client.Infrastructure.Http;
using LanriNor.Mobile.Shared.Domain.Dtos.System;
using LanriNor.Mobile.Shared.Domain.Entities.Data;
using LanriNor.Mobile.Shared.Settings;

#endregion

namespace LanriNor.Mobile.Client.Infrastructure.RemoteAPIs;

/// <summary>
/// API controller class for System operations
/// </summary>
/// <seealso cref="RemoteApiBase" />
/// <seealso cref="ISystemApi" />
/// <remarks>
/// API controller class for System operations
/// </remarks>
internal class SystemApi(IApiHttpService apiHttpService) : RemoteApiBase(apiHttpService), ISystemApi
{
    #region Private fields

    private const string SystemControllerName = "System";
    private const string UserFoldersSegment = "UserFolders";
    /// <summary>
    /// Key of the base class cache entry whose value GetWTDataAsync and GetWTAppSettingsAsync send
    /// as a query parameter.
    /// </summary>
    private static string SettingsCacheId = "SystemApi_SettingsCacheId";

    #endregion

    /// <summary>
    /// Passes SettingsCacheId to the base class InvalidateCacheEntry, targeting the entry the two
    /// WT reads append to their URLs.
    /// </summary>
    public void InvalidateSettingsCache() => InvalidateCacheEntry(SettingsCacheId);

    #region Public functions

    public async Task<ErrorOr<string>> GetLangAsync(CancellationToken cancellationToken = default)
    {
        return await ApiHttpService.GetAsync<string>(GetUrl(SystemControllerName).AppendPathSegment("Lang").ToUri(), cancellationToken);
    }

    public async Task<ErrorOr<string>> GetTitleAsync(CancellationToken cancellationToken = default)
    {
        return await ApiHttpService.GetAsync<string>(GetUrl(SystemControllerName).AppendPathSegment("Title").ToUri(), cancellationToken);
    }

    public async Task<ErrorOr<string?>> GetExternalLogoAsync(CancellationToken cancellationToken = default)
    {
        // The logo arrives as a stream; the cast needs a MemoryStream and throws
        // InvalidCastException for any other Stream type.
        var response = await ApiHttpService.GetAsync<Stream>(GetUrl(SystemControllerName).AppendPathSegment("ExternalLogo").ToUri(), cancellationToken);
        if (response.IsError)
        {
            return response.Errors;
        }

        await using var ms = (MemoryStream)response.Value;
        // An empty stream yields an empty string, not null, even though the declared result type
        // allows null.
        return Convert.ToBase64String(ms.ToArray());
    }

    public async Task<ErrorOr<SettingsDto>> GetSettingsAsync(CancellationToken cancellationToken = default)
    {
        return await ApiHttpService.GetAsync<SettingsDto>(GetUrl(SystemControllerName).AppendPathSegment("Settings").ToUri(), cancellationToken);
    }

    public async Task<ErrorOr<ICollection<(string lang, string text)>>> GetTranslationsAsync(CancellationToken cancellationToken = default)
    {
        // Tuple element names are not part of the type, so the service's (key, val) pairs convert
        // to the declared (lang, text) pairs position by position.
        return await ApiHttpService.GetAsync<ICollection<(string key, string val)>>(GetUrl(SystemControllerName).AppendPathSegment("Translations").ToUri(), cancellationToken);
    }

    public async Task<ErrorOr<WtData>> GetWTDataAsync(CancellationToken cancellationToken = default)
    {
        return await ApiHttpService.GetAsync<WtData>(GetUrl(SystemControllerName)
                                                         .AppendPathSegment("WTData")
                                                         .AppendQueryParam(CacheQueryParamName, GetCacheEntry(SettingsCacheId))
                                                         .ToUri(),
                                                     cancellationToken);
    }

    public async Task<ErrorOr<ODataResponse<AppSetting>>> GetWTAppSettingsAsync(ODataRequest? request = null, CancellationToken cancellationToken = default)
    {
        // AddOData extends the URL from the optional request, and then the same cache parameter as
        // in GetWTDataAsync is added.
        return await ApiHttpService.GetAsync<ODataResponse<AppSetting>>(GetUrl(SystemControllerName)
                                                                            .AppendPathSegment("WTAppSettings")
                                                                            .AddOData(request)
                                                                            .AppendQueryParam(CacheQueryParamName, GetCacheEntry(SettingsCacheId))
                                                                            .ToUri(),
                                                                        cancellationToken);
    }

    public async Task<ErrorOr<string>> GetLanriNorExePathAsync(CancellationToken cancellationToken = default)
    {
        return await ApiHttpService.GetAsync<string>(GetUrl(SystemControllerName).AppendPathSegment("LanriNorExePath").ToUri(), cancellationToken);
    }

    public async Task<ErrorOr<string>> GetLanriNorVersionAsync(CancellationToken cancellationToken = default)
    {
        return await ApiHttpService.GetAsync<string>(GetUrl(SystemControllerName).AppendPathSegment("LanriNorVersion").ToUri(), cancellationToken);
    }

    public async Task<ErrorOr<UserFolders>> GetUserFoldersAsync(CancellationToken cancellationToken = default)
    {
        return await ApiHttpService.GetAsync<UserFolders>(GetUrl(SystemControllerName).AppendPathSegment(UserFoldersSegment).ToUri(), cancellationToken);
    }

    public async Task<ErrorOr<Success>> CheckUserFolderExists(string folderPath, CancellationToken cancellationToken = default)
    {
        // Passing true to AppendPathSegment encodes every character, slashes included, so a folder
        // path such as a/b stays one segment after UserFolders.
        return await ApiHttpService.GetAsync<Success>(GetUrl(SystemControllerName).AppendPathSegment(UserFoldersSegment).AppendPathSegment(folderPath, true).ToUri(), cancellationToken);
    }

    public async Task<ErrorOr<Updated>> UpdateUserFoldersAsync(UserFolders userFolders, CancellationToken cancellationToken = default)
    {
        // Sends the whole UserFolders object with PUT to the same UserFolders route that
        // GetUserFoldersAsync reads from.
        return await ApiHttpService.PutAsync<UserFolders, Updated>(GetUrl(SystemControllerName).AppendPathSegment(UserFoldersSegment).ToUri(),
                                                                   userFolders,
                                                                   cancellationToken);
    }

    #endregion
}
