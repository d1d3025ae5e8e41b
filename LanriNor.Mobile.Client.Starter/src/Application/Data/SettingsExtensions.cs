/*
 * Extension methods turn a Settings object into a SQL Server connection string, a
 * UserFoldersSettings object, key=value configuration lines and JSON. ToJson and FromJson share
 * one static set of serializer options, so a round trip follows the same rules both ways. The
 * connection string and the configuration lines both read the database server and credentials from
 * settings.Database.
 */
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Unicode;
using LanriNor.Mobile.Client.Starter.Extensions;
using LanriNor.Mobile.Client.Starter.Models;
using LanriNor.Mobile.Client.Starter.Utils;
using LanriNor.Mobile.Shared.Settings;

namespace LanriNor.Mobile.Client.Starter.Application.Data;

public static class SettingsExtensions {
    /// <summary>
    /// Shared by ToJson and FromJson: property names match case-insensitively on read, null
    /// properties are left out on write, reference cycles are dropped rather than failing, and
    /// nesting up to 200 levels is accepted.
    /// </summary>
    private static readonly JsonSerializerOptions _jsonSerializerOptions = new() {
        PropertyNameCaseInsensitive = true,
        MaxDepth = 200,
        ReferenceHandler = ReferenceHandler.IgnoreCycles,
        DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
        Encoder =
            JavaScriptEncoder.Create(UnicodeRanges.All) // Allow all Unicode characters to pass through unescaped instead \uXXXX chars
    };

    /// <summary>
    /// Appends in a fixed order: server, optional catalog, security mode, then constant timeout and
    /// encryption options. Example: server "srv", catalog "db" and integrated security give "Data
    /// Source=srv;Initial Catalog=db;Integrated Security=True;Connect
    /// Timeout=30;Encrypt=False;TrustServerCertificate=True".
    /// </summary>
    public static string CreateConnectionString( this Settings settings, string? catalog = null ) {
        var builder = new StringBuilder( "Data Source=" );

        builder.Append( settings.Database.Server );

        // A null, empty or whitespace catalog leaves out Initial Catalog entirely, so no database
        // is named.
        if ( !string.IsNullOrWhiteSpace( catalog ) ) {
            builder.Append( ";Initial Catalog=" );
            builder.Append( catalog );
        }

        builder.Append( ";Integrated Security=" );

        if ( settings.Database.UseIntegratedSecurity ) {
            builder.Append( "True" );
        } else {
            // User ID and Password are written only in this branch; with integrated security no
            // credentials appear.
            builder.Append( "False" );
            builder.Append( ";User ID=" );
            builder.Append( settings.Database.Auth.User );
            builder.Append( ";Password=" );
            builder.Append( settings.Database.Auth.Password );
        }

        builder.Append( ";Connect Timeout=30;Encrypt=False;TrustServerCertificate=True" );

        return builder.ToString();
    }

    /// <summary>
    /// Null folder paths become empty strings, so every UserFolders property is set to a non-null
    /// value.
    /// </summary>
    public static UserFoldersSettings ToUserFoldersSettings( this Settings settings ) {
        return new UserFoldersSettings {
            UserFolders = new UserFolders {
                UserReportsDir = settings.UserReportsDir ?? "",
                Part3DDir = settings.Part3DDir ?? "",
                Tool3DDir = settings.Tool3DDir ?? "",
                Catalogs = settings.Catalogs ?? "",
                PresettingDir = settings.PresettingDir ?? "",
                PresettingToolListDir = settings.PresettingToolListDir ?? "",
                SpecificLanriNorDir = settings.SpecificLanriNorDir ?? ""
            }
        };
    }

    /// <summary>
    /// Returns one "key=value" line per setting, most under "AppSettings:"; several keys come from
    /// nameof, so renaming those properties changes the key written. Optional lines are omitted
    /// when their condition fails rather than written empty.
    /// </summary>
    public static IEnumerable<string> ToIni( this Settings settings, SystemSettings systemSettings ) {
        List<string> result = new();

        // The urls line is written only when not hosting under IIS.
        if ( !settings.UseWindowsIIS ) {
            result.Add( $"urls={settings.SelfHost.ToUrls()}" );    
        }

        result.Add( $"AppSettings:{nameof( settings.SecurityKey )}={settings.SecurityKey}" );
        result.Add( $"AppSettings:{nameof( settings.StrictSecurity )}={settings.StrictSecurity}" );
        result.Add( "AppSettings:DbServer=" + settings.Database.Server );
        result.Add( "AppSettings:DbCatalog=" + settings.Database.Catalog );

        if ( !string.IsNullOrWhiteSpace( settings.Database.WTCatalog ) ) {
            result.Add( "AppSettings:DbWTCatalog=" + settings.Database.WTCatalog );
        }

        result.Add( $"AppSettings:DbIsIntegratedSecurity={settings.Database.UseIntegratedSecurity}" );

        if ( !settings.Database.UseIntegratedSecurity ) {
            result.Add( "AppSettings:DbUser=" + settings.Database.Auth.User );
            result.Add( "AppSettings:DbUserPassword=" + settings.Database.Auth.Password );
        }

        result.Add( $"AppSettings:WindowsLogin={settings.WindowsLogin}" );

        // An error or a blank version from the lookup leaves ActiveLanriNorVersion out instead of
        // writing an empty value.
        var lanriNorVersionResult = ServerUtils.GetActiveLanriNorVersion( null );

        if ( !lanriNorVersionResult.IsError && !string.IsNullOrWhiteSpace( lanriNorVersionResult.Value ) ) {
            result.Add( $"AppSettings:ActiveLanriNorVersion={lanriNorVersionResult.Value}" );
        }
        
        // Written unconditionally, unlike the flags taken from settings.
        result.Add( "AppSettings:UsePipelineCommunication=True" );
        result.Add( $"AppSettings:{nameof( systemSettings.StarterPipelineConnectTimeoutInSeconds )}={systemSettings.StarterPipelineConnectTimeoutInSeconds}" );
        result.Add( $"AppSettings:{nameof( systemSettings.StarterPipelineSendTimeoutInSeconds )}={systemSettings.StarterPipelineSendTimeoutInSeconds}" );
        result.Add( $"AppSettings:{nameof( settings.UseWindowsIIS )}={settings.UseWindowsIIS}" );

        return result;
    }

    /// <summary>
    ///     Serializes the settings (self) to JSON
    /// </summary>
    /// <param name="settings"></param>
    /// <returns></returns>
    public static string ToJson( this Settings settings ) {
        return JsonSerializer.Serialize( settings, _jsonSerializerOptions );
    }

    /// <summary>
    ///     Deserializes the default settings from JSON
    /// </summary>
    /// <returns></returns>
    public static Settings FromJson( this string json ) {
        // Any exception, such as from malformed JSON, is logged and swallowed; execution falls
        // through to return a default Settings instead.
        try {
            return JsonSerializer.Deserialize<Settings>( json, _jsonSerializerOptions )!;
        } catch ( Exception ex ) {
            Serilog.Log.Error( ex, "Failed to deserialize settings" );
        }

        return new Settings();
    }
}
