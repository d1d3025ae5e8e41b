/*
 * Exposes system-level data to callers: the WT data record and app settings from repositories, the
 * desktop executable's path and file version taken from the current user's registry, and the
 * configured user folders. Settings queries go through the base class's cache under the
 * "AppSettings" key with the OData query added to it. A user-folder update is validated, written
 * as indented JSON beside the executing assembly, copied into the options object this service
 * holds, and then passed to the environment service, in that order.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.OData.Query;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Microsoft.Win32;

using ErrorOr;

using LanriNor.Mobile.Shared;
using LanriNor.Mobile.Shared.Domain;
using LanriNor.Mobile.Shared.Domain.Dtos.System;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

using LanriNor.Mobile.Service.Application.Dtos.OData;
using LanriNor.Mobile.Service.Domain.Models.FolderSettings;
using LanriNor.Mobile.Service.Application.Repositories;
using LanriNor.Mobile.Service.Application.Serialization;
using LanriNor.Mobile.Service.Application.Services;
using LanriNor.Mobile.Service.Application.Settings.Validation;
using LanriNor.Mobile.Service.Infrastructure.Extensions;
using LanriNor.Mobile.Service.Ipc.Interfaces;
using LanriNor.Mobile.Shared.Settings;

namespace LanriNor.Mobile.Service.Infrastructure.Services;

internal class SystemService(
    ILogger<SystemService> logger,
    IMemoryCache cache,
    IHttpContextAccessor httpContextAccessor,
    IJsonSerialization jsonSerialization,
    IWtDataRepository wtdatumRepository,
    IAppSettingRepository appSettingRepository,
    IOptions<UserFolders> userFolders
    ) : ServiceBase(logger, cache, httpContextAccessor, jsonSerialization),
        ISystemService
{
    private readonly IWtDataRepository _wtdatumRepository = wtdatumRepository;
    private readonly IAppSettingRepository _appSettingRepository = appSettingRepository;
    /// <summary>
    /// The options value is read once here; UpdateUserFoldersAsync writes new values into this same
    /// object, and GetUserFolders returns it.
    /// </summary>
    private readonly UserFolders _userFolders = userFolders.Value;

    private const string CACHE_KEY_APPSETTINGS = "AppSettings";

    /// <summary>
    /// GetLanriNorExePath reads the install directory from this key and value name and joins it
    /// with the executable name.
    /// </summary>
    private const string LanriNorRegistryRootKey = @"HKEY_CURRENT_USER\Software\LanriNor\LanriNor";
    private const string LanriNorInstallDirName = "WTInstallDir";
    private const string LanriNorExeName = "LanriNor.exe";

    // ------------------------------------------
    public async Task<WtData> GetWTDataAsync(CancellationToken cancellationToken = default)
    {
        return await _wtdatumRepository.GetWTDataAsync(cancellationToken);
    }

    // ------------------------------------------
    public async Task<ErrorOr<ODataResult>> GetSettingsAsync(ODataQueryOptions<AppSetting> options)
    {
        // With useQuery: true the OData query is part of the key, and the response
        // is cached as an ODataResult cache value.
        return await GetOrCreateAsync<AppSetting, ODataResult>(CACHE_KEY_APPSETTINGS, () =>
        {
            // The repository call is synchronous, so Task.FromResult wraps its result for the
            // async factory the cache helper expects.
            return Task.FromResult(_appSettingRepository.GetSettings(options).ToErrorOr());
        }, useQuery: true);
    }

    // ------------------------------------------
    public ErrorOr<string> GetLanriNorExePath()
    {
        // Registry.GetValue returns null when the key is missing and the "" default when the value
        // is missing; the null-conditional check treats both as not found. For example, an install
        // directory of D:\Tools gives D:\Tools\LanriNor.exe.
        var value = Registry.GetValue(LanriNorRegistryRootKey, LanriNorInstallDirName, "");
        if(!string.IsNullOrEmpty(value?.ToString()))
        {
            return Path.Combine(value.ToString()!, LanriNorExeName);
        }
        else
        {
            return Error.NotFound(code: "General.NotFound");
        }
    }

    // ------------------------------------------
    public ErrorOr<FileVersionInfoDto> GetLanriNorVersion()
    {
        var lanriNorExePath = GetLanriNorExePath();

        // Any error from the path lookup becomes the same NotFound code, and the original error is
        // dropped.
        return lanriNorExePath.Match<ErrorOr<FileVersionInfoDto>>(
            path => FileVersionInfo.GetVersionInfo(path).ToDto(),
            _ => Error.NotFound(code: "General.NotFound")
        );
    }

    // ------------------------------------------
    public ErrorOr<UserFolders> GetUserFolders()
    {
        return _userFolders;
    }

    // ------------------------------------------
    public ErrorOr<Success> CheckUserFolderExists(string folderPath)
    {
        // The check runs through Protect with ErrorType.Unexpected; a missing directory yields
        // NotFound with the path in the description.
        return this.Protect<SystemService, Success>(_ =>
            Directory.Exists(folderPath)
                ? Result.Success
                : Error.NotFound(code: "General.NotFound", description: $"Path not found: {folderPath}"),
            ErrorType.Unexpected
        );
    }

    // ------------------------------------------
    public async Task<ErrorOr<Updated>> UpdateUserFoldersAsync(UserFolders userFolders, ILanriNorEnvService lanriNorEnvService, CancellationToken cancellationToken = default)
    {
        var validator = new UserFoldersValidation();
        // Validation runs before anything is written; the failure messages are joined with ";"
        // into one error, so failures "A" and "B" give "A;B".
        var result = validator.Validate(null, userFolders);

        if (result.Failed)
            return Error.Validation(code: "General.Validation", description: string.Join(";", result.FailureMessage));

        try
        {
            // If no directory can be derived from the assembly location, the empty string makes
            // the file name relative to the process's current directory.
            var userFoldersPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly()?.Location) ?? string.Empty, "appsettings.CustomUserfolders.json");

            // Wrapping the folders in UserFoldersSettingsInternal nests them under a UserFolders
            // section in the written JSON.
            var settings = new UserFoldersSettingsInternal
            {
                UserFolders = userFolders.ToInternal()
            };
            var json = JsonSerializer.Serialize(settings, JsonSerializerOptions);
            await File.WriteAllTextAsync(userFoldersPath, json, cancellationToken);

            // The in-memory values change only after the file write succeeds, so a failed write
            // leaves them as they were. If the environment update below throws, the file and the
            // memory already hold the new values even though an error is returned.
            _userFolders.UserReportsDir = userFolders.UserReportsDir;
            _userFolders.PresettingDir = userFolders.PresettingDir;
            _userFolders.PresettingToolListDir = userFolders.PresettingToolListDir;
            _userFolders.Part3DDir = userFolders.Part3DDir;
            _userFolders.Tool3DDir = userFolders.Tool3DDir;
            _userFolders.Catalogs = userFolders.Catalogs;

            lanriNorEnvService.UpdateUserReportsDir(userFolders);
        }
        catch (Exception exception)
        {
            // Exceptions from path building, serialization, the file write or the environment
            // update all become one Unexpected error.
            return exception.ToErrorOrError<Updated>(ErrorType.Unexpected);
        }

        return Result.Updated;
    }

    /// <summary>
    /// One shared static instance is reused by every serialization call.
    /// </summary>
    private static readonly JsonSerializerOptions JsonSerializerOptions = new JsonSerializerOptions()
    {
        WriteIndented = true
    };

}
