/*
 * Binds the AppSettings and TokenSettings configuration sections to plain classes, each naming its
 * section in ConfigurationSectionName. It also maps AppSettings to the SettingsDto.
 */
using LanriNor.Mobile.Shared.Domain.Dtos.System;

namespace LanriNor.Mobile.Service.Domain.Settings;

/// <summary>
/// The "AppSettings" section (appsettings.Production.ini, written by the Starter).
/// DbUserPassword is stored AES-encrypted.
/// </summary>
public class AppSettings
{
    public static readonly string ConfigurationSectionName = "AppSettings";

    public string DbServer { get; set; } = string.Empty;
    public string DbUser { get; set; } = string.Empty;
    public string DbUserPassword { get; set; } = string.Empty;
    public string DbCatalog { get; set; } = string.Empty;
    public string DbWTCatalog { get; set; } = string.Empty;
    public bool DbIsIntegratedSecurity { get; set; }
    public bool StrictSecurity { get; set; }
    public bool DbAllowResilience { get; set; }
    /// <summary>
    /// Both retry values stay -1 when the section does not set them.
    /// </summary>
    public int DbMaxRetryCount { get; set; } = -1;
    public int DbMaxRetryDelayInSec { get; set; } = -1;
    public string Title { get; set; } = string.Empty;
    public bool WindowsLogin { get; set; }
    /// <summary>
    /// 1024 * 1024 = 1,048,576 bytes unless configured.
    /// </summary>
    public long MaxSoundFileSizeLimitInBytes { get; set; } = 1024 * 1024;
}

/// <summary>
/// The "TokenSettings" section; SecurityKey is stored AES-encrypted.
/// </summary>
public class TokenSettings
{
    public static readonly string ConfigurationSectionName = "TokenSettings";

    public string SecurityKey { get; set; } = string.Empty;
    public string Issuer { get; set; } = string.Empty;
    public string Audience { get; set; } = string.Empty;
    public int ExpireInDays { get; set; }
}

public static class AppSettingsExtensions
{
    /// <summary>
    /// Only WindowsLogin is copied; the database and other settings stay out of the DTO.
    /// </summary>
    public static SettingsDto ToSettingsDto(this AppSettings settings) => new() { WindowsLogin = settings.WindowsLogin };
}
