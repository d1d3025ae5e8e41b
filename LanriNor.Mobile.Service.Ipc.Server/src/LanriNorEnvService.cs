/*
 * Serves the IPC contract for environment requests: ping, relinking the database, loading UI
 * translations, resolving the dashboards folder, checking a login and changing the user reports
 * directory. Every method returns its outcome as a value instead of throwing. Most methods catch
 * exceptions, log them and turn them into an error Result or an empty dictionary. The settings
 * object from the constructor is read by the path methods and changed by UpdateUserReportsDir, so
 * a later call sees that change.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using JKang.IpcServiceFramework;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Microsoft.Win32;
using GalviDex.Base;
using GalviDex.Platform.WTEntities;
using LanriNor.Mobile.Shared;
using LanriNor.Mobile.Service.Ipc.Interfaces;
using LanriNor.Mobile.Service.Ipc.Server.Settings;
using LanriNor.Mobile.Service.Ipc.Server.Utils;
using LanriNor.Mobile.Shared.Settings;

namespace LanriNor.Mobile.Service.Ipc.Server.Services;

internal partial class LanriNorEnvService : ILanriNorEnvService
{
    private readonly ILogger<LanriNorEnvService> _logger;
    /// <summary>
    /// Holds IOptions.Value itself, so UpdateUserReportsDir writes into that same object.
    /// </summary>
    private readonly ServerMainSettings         _serverMainSettings;

    public LanriNorEnvService(ILogger<LanriNorEnvService> logger,
                             IOptions<ServerMainSettings> serverMainSettings,
                             WTDataProvider dataProvider)
    {
        _logger             = logger;
        _dataProvider       = dataProvider;
        _serverMainSettings = serverMainSettings.Value;
    }
    
    [Obsolete("Belongs to Old F#")]
    public Result<Shared.Nothing, string> RegisterWTComp()
    {
        try
        {
            // Only logs; success is returned without any further work.
            _logger.LogInformation(nameof(RegisterWTComp));
            return Result<Shared.Nothing, string>.OfNothing();
            
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Register WTComp failed");
            return Result<Shared.Nothing, string>.OfError("Register WTComp failed: " + e.Message);
        }
    }
    
    [Obsolete("Belongs to Old F#")]
    public Result<Shared.Nothing, string> UnRegisterWTComp()
    {
        try
        {
            // Only logs; success is returned without any further work.
            _logger.LogInformation(nameof(UnRegisterWTComp));
            return Result<Shared.Nothing, string>.OfNothing();
            
        }
        catch (Exception e)
        {
            _logger.LogError(e, "UnRegisterWTComp failed");
            return Result<Shared.Nothing, string>.OfError("Register WTComp failed: " + e.Message);
        }
    }
    
    [Obsolete("Belongs to Old F#")]
    public Result<Shared.Nothing, string> RelinkDb()
    {
        try
        {
            _logger.LogInformation(nameof(RelinkDb));
            var relinkApp = new WTDBManagerAppLauncher("relink", false);
            // Success is reported once LaunchApp returns; any exception from creating or launching
            // the app becomes an error Result carrying its message.
            relinkApp.LaunchApp("--log", true);
            return Result<Shared.Nothing, string>.OfNothing();
        }
        catch (Exception e)
        {
            _logger.LogError(e, "RelinkDb failed");
            return Result<Shared.Nothing, string>.OfError("RelinkDb failed: " + e.Message);
        }
    }

    [Obsolete("Belongs to Old F#")]
    public Dictionary<string, string> GetTranslations(GetLangRequest request)
    {
        try
        {
            var wtLangPath = DirectoryUtil.GetWTLangPath(_serverMainSettings);
            _logger.LogInformation("Get WTLang from {WtLangPath}", wtLangPath);
            // Reads from a provider opened on the language database path, not from the injected
            // _dataProvider.
            var provider   = WTDataProvider.GetInstance(wtLangPath);
            const string query = "SELECT Application, Object, Name, Caption FROM Translations;";

            var translationsView = new DataView(provider.OpenDataTable(query));
            var translations     = new Dictionary<string, string>();
            for (var i = 0; i < translationsView.Count; i++)
            {
                var translationRow   = translationsView[i];
                // A null column in a DataRowView arrives as DBNull, which formats as an empty
                // string inside the key.
                var applicationValue = translationRow["Application"] ?? "";
                var objectValue      = translationRow["Object"] ?? "";
                var nameValue        = translationRow["Name"] ?? "";
                // DBNull.ToString() also yields an empty string, so a missing caption maps to "".
                var captionValue     = translationRow["Caption"] == null ? "" : translationRow["Caption"].ToString();
                
                // Keys look like Application.Object.Name, e.g. "Main", "Form1", "Title" gives
                // "Main.Form1.Title". A repeated key makes Add throw, and the catch then returns
                // an empty dictionary, dropping every translation.
                translations.Add($"{applicationValue}.{objectValue}.{nameValue}", captionValue);
            }
            return translations;
        
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Get WTLang failed");
            return new Dictionary<string, string>();
        }
    }

    public Result<Shared.Nothing, string> Ping()
    {
        _logger.LogInformation(nameof(Ping));
        // Always succeeds, so callers can use it to check that the server answers.
        return Result<Shared.Nothing, string>.OfOk(default(Shared.Nothing));
    }

    [Obsolete("Belongs to Old F#")]
    public Result<string, string> DefaultDashboardsDir()
    {
        try
        {
            // With UseActiveLanriNor set, the path comes from the registry install key. A missing
            // key makes ToString throw, which the catch reports as an error.
            var wtPathToUse = _serverMainSettings.UseActiveLanriNor ?
                                  Registry.GetValue(WTDataExchange.LanriNorRegistryRootBackcompat, "WTInstallDir", "").ToString() : 
                                  DirectoryUtil.CurrentBin(_serverMainSettings);
            _logger.LogInformation("Got DashboardsDir {Dir}", wtPathToUse);
            // For example, a base directory D yields D\Dashboards; the folder's existence is not
            // checked.
            return Result<string, string>.OfOk(Path.Combine(wtPathToUse, "Dashboards"));
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Get DashboardsDir failed");
            return Result<string, string>.OfError(e.Message);
        }
    }

    [Obsolete("Belongs to Old F#")]
    public Result<Shared.Nothing, string> Login(LoginRequest request)
    {
        // The user is looked up by name first, so an unknown name and a wrong password give
        // different error messages.
        var loggedUser = AppUser.GetUserByName(_dataProvider, request.UserName);
        if (loggedUser is null)
        {
            return Result<Shared.Nothing, string>.OfError("User is not found");
        }
        
        if (!loggedUser.IsPasswordValid(request.Password))
        {
            return Result<Shared.Nothing, string>.OfError("Password is not found");
        }
        
        return Result<string, string>.OfNothing();
    }
    
    public Result<Shared.Nothing, string> UpdateUserReportsDir(UserFolders userFolders)
    {
        if (userFolders is null)
        {
            return Result<Shared.Nothing, string>.OfError("UserFolders is null");
        }
        
        // Only null, empty or whitespace paths are refused; the directory is not checked for
        // existence.
        if (string.IsNullOrWhiteSpace(userFolders.UserReportsDir))
        {
            return Result<Shared.Nothing, string>.OfError("Path is empty");
        }
        
        // This changes the shared settings instance in memory only; nothing is written back to a
        // configuration file.
        _serverMainSettings.UserReportsDir = userFolders.UserReportsDir;
        
        return Result<string, string>.OfNothing();
    }
}
