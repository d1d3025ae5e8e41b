using System.Diagnostics.CodeAnalysis;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;

namespace LanriNor.Mobile.Client.Starter.Application.Data;

/// <summary>
/// Every new instance gets a fresh SecurityKey, so data lacking that value yields a different key
/// each time it is read. Other missing values keep the defaults below.
/// </summary>
public record Settings
{
    // Generated after first app start, stored in file, used in /windll/*! requests with resoures
    public Guid SecurityKey { get; set; } = Guid.NewGuid();

    /// <summary>
    /// Strict mode (false):
    /// uses https; is not available data not from this server;
    /// data not provided by UWPPrinter and UWPController are locked.
    /// </summary>
    public bool StrictSecurity { get; set; } = false;

    public String   Lang { get; set; }   = "en-US";

    /// <summary>
    /// True for using Windows Server IIS, false for self host.
    /// </summary>
    public bool UseWindowsIIS { get; set; } = false;

    /// <summary>
    /// Each section starts as its own new instance, so a fresh Settings never has a null section.
    /// </summary>
    public SelfHostSettings   SelfHost { get; set; } = new ();
    public IISHostSettings    IISHost  { get; set; } = new ();
    public DatabaseSettings   Database { get; set; } = new ();

    /// <summary>
    /// These strings have no default and stay null unless set.
    /// </summary>
    public string UserReportsDir { get; set; }
    public string Part3DDir      { get; set; }
    public string Tool3DDir      { get; set; }
    public string Catalogs       { get; set; } // Json info catalog files dir
    public string PresettingDir  { get; set; }
    /// <summary>
    /// PresettingToolListDir is the separate catalog for all tool lists precalculated by presetting machines. Has no own json info files. List of files in config
    /// </summary>
    public string PresettingToolListDir { get; set; }

    public string SpecificLanriNorDir { get; set; }

    public string CustomTitle { get; set; }

    public bool WindowsLogin { get; set; } = true;
}

public record SiteBinding
{
    /// <summary>
    /// Both must be set on creation, and System.Text.Json rejects input lacking either.
    /// </summary>
    public required String Protocol           { get; set; }
    public required String BindingInformation { get; set; }
    public          byte[]? CertificateHash    { get; set; }
    public          String? CertificateStoreName  { get; set; }
    public          Microsoft.Web.Administration.SslFlags? SslFlags { get; set; }
}
