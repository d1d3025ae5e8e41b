/*
 * Answers system-level queries about the installation: language, title, logos, settings,
 * translations, stored system data, application settings, executable path and version, and user
 * folders. AllowAnonymous is set on the class, and only the user-folder routes add the edit-tools
 * rights attribute. Some routes read the data context or configuration options directly, while
 * others go to the system service. Several routes pass service results to the shared result
 * handler instead of building the response themselves.
 */
using ErrorOr;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.OData.Query;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Options;
using System.Collections.Concurrent;
using LanriNor.Mobile.Client.UI;
using LanriNor.Mobile.Service.API.Features;
using LanriNor.Mobile.Service.Application.Dtos.OData;
using LanriNor.Mobile.Service.Application.Services;
using LanriNor.Mobile.Service.Domain.Settings;
using LanriNor.Mobile.Service.Infrastructure.Persistence;
using LanriNor.Mobile.Shared;
using LanriNor.Mobile.Shared.Domain.Dtos.System;
using LanriNor.Mobile.Shared.Domain.Entities.Data;
using LanriNor.Mobile.Shared.Settings;
using LanriNor.Mobile.Shared.Domain.Models;

namespace LanriNor.Mobile.Service.API.Controllers.V1;

[AllowAnonymous]
public sealed class SystemController : ApiControllerBase
{
    [ProducesResponseType(typeof(string), StatusCodes.Status200OK)]
    [ProducesResponseType(StatusCodes.Status404NotFound)]
    [HttpGet("Lang")]
    public async Task<ActionResult> GetLang(
        [FromServices] WTDataDbContext dbContext,
        CancellationToken cancellationToken = default)
    {
        // Only the first row's Language is read; a null, empty or whitespace value becomes 404
        // rather than an empty string.
        var lang = await dbContext.Wtdata.Select(x => x.Language)
            .FirstOrDefaultAsync(cancellationToken);
        return !string.IsNullOrWhiteSpace(lang) ? Ok(lang) : NotFound();
    }
    
    [ProducesResponseType(typeof(string), StatusCodes.Status200OK)]
    [HttpGet("Title")]
    public ActionResult GetTitle(
        [FromServices] IOptions<AppSettings> options
        )
    {
        // A null or empty configured title falls back to the fixed default, but a title made only
        // of spaces is returned unchanged, since IsNullOrEmpty does not trim.
        return Ok(string.IsNullOrEmpty(options.Value.Title)? "LanriNor Web" : options.Value.Title);
    }

    [ProducesResponseType(StatusCodes.Status302Found)]
    [HttpGet("Logo")]
    public ActionResult GetLogo()
    {
        // The App type's namespace forms the static-content path, and SysConsts.CacheByAppVersion
        // is appended as the query string, so the URL changes whenever that value does.
        var app = typeof(App).Namespace;
        var path = $"/_content/{app}/assets/logo.svg?{SysConsts.CacheByAppVersion}";
        return Redirect(path);
    }

    [ProducesResponseType(StatusCodes.Status200OK)]
    [ProducesResponseType(StatusCodes.Status404NotFound)]
    [HttpGet("ExternalLogo")]
    public ActionResult GetExternalLogo(
        [FromServices] Microsoft.Extensions.Configuration.IConfiguration configuration)
    {
        if (System.IO.File.Exists(SysConsts.ExternalLogoFile))
        {
            return PhysicalFile(SysConsts.ExternalLogoFile, "image/*");
        }

        return HandleError(Error.NotFound("General.NotFound", "No logo file found"));
    }
    
    [ProducesResponseType(typeof(SettingsDto), StatusCodes.Status200OK)]
    [HttpGet("Settings")]
    public ActionResult GetSettings(
        [FromServices] IOptions<AppSettings> options
    )
    {
        return Ok(options.Value.ToSettingsDto());
    }

    [Obsolete("Belongs to Old F#")]
    [ProducesResponseType(typeof(IEnumerable<KeyValuePair<string, string>>), StatusCodes.Status200OK)]
    [ProducesResponseType(StatusCodes.Status404NotFound)]
    [HttpGet("Translations")]
    public async Task<ActionResult<IEnumerable<KeyValuePair<string, string>>>> GetTranslations(
        [FromServices] WTDataDbContext dbContext,
        [FromServices] Ipc.Interfaces.ILanriNorEnvService service,
        CancellationToken cancellationToken = default
    )
    {
        // When the stored language is missing or blank the request falls back to en-us, so a
        // database without a language still gets translations.
        const string defaultLang = "en-us";
        var lang = await dbContext.Wtdata.Select(x => x.Language).FirstOrDefaultAsync(cancellationToken);

        var request = new Ipc.Interfaces.GetLangRequest
        {
            LangCode = string.IsNullOrWhiteSpace(lang) ? defaultLang : lang
        };

        // The environment service call is synchronous, and its result is returned with Ok as it
        // stands.
        var result = service.GetTranslations(request);

        return Ok(result);
    }

    [ProducesResponseType(typeof(WtData), StatusCodes.Status200OK)]
    [HttpGet("WTData")]
    public async Task<ActionResult<WtData>> GetWTData(
        [FromServices] ISystemService systemService,
        CancellationToken cancellationToken = default)
    {
        // The stored system data is returned directly with Ok rather than through HandleResult.
        var result = await systemService.GetWTDataAsync(cancellationToken);
        return Ok(result);
    }

    [ProducesResponseType(typeof(ODataResult), StatusCodes.Status200OK)]
    [HttpGet("WTAppSettings")]
    public async Task<ActionResult<ODataResult>> GetWTAppSettings(
        ODataQueryOptions<AppSetting> options,
        [FromServices] ISystemService systemService
    )
    {
        var result = await systemService.GetSettingsAsync(options);
        return HandleResult(result);
    }
    
    [ProducesResponseType(typeof(string), StatusCodes.Status200OK)]
    [ProducesResponseType(StatusCodes.Status404NotFound)]
    [HttpGet("LanriNorExePath")]
    public ActionResult<string> GetLanriNorExePath(
        [FromServices] ISystemService systemService
    )
    {
        // The lookup is synchronous and its result goes through HandleResult, just like the
        // version route below.
        return HandleResult(systemService.GetLanriNorExePath());
    }
    
    [ProducesResponseType(typeof(string), StatusCodes.Status200OK)]
    [ProducesResponseType(StatusCodes.Status404NotFound)]
    [HttpGet("LanriNorVersion")]
    public ActionResult<string> GetLanriNorVersion(
        [FromServices] ISystemService systemService
    )
    {
        return HandleResult(systemService
            .GetLanriNorVersion());
    }


    /// <summary>
    /// Reading and changing user folders requires the edit-tools right on top of the class-level
    /// anonymous allowance.
    /// </summary>
    [RightsAuthorize(WtRight.AllowEditTools)]
    [ProducesResponseType(typeof(UserFolders), StatusCodes.Status200OK)]
    [HttpGet("UserFolders")]
    public ActionResult<UserFolders> GetUserFolders(
        [FromServices] ISystemService systemService
    )
    {
        return HandleResult(systemService
            .GetUserFolders());
    }

    [RightsAuthorize(WtRight.AllowEditTools)]
    [ProducesResponseType(typeof(UserFolders), StatusCodes.Status200OK)]
    [HttpGet("UserFolders/{folderPath}")]
    public ActionResult CheckUserFolderExists(
        [FromRoute] string folderPath,
        [FromServices] ISystemService systemService
    )
    {
        // The folder path comes from one route segment, so a path containing unencoded slashes
        // will not match this route; encoded ones (%2F) stay encoded in the route value.
        return HandleResult(systemService
            .CheckUserFolderExists(Uri.UnescapeDataString(folderPath)));
    }
    
    
    [RightsAuthorize(WtRight.AllowEditTools)]
    [ProducesResponseType(StatusCodes.Status204NoContent)]
    [HttpPut("UserFolders")]
    public async Task<ActionResult> UpdateUserFolders(
        [FromBody] UserFolders userFolders,
        [FromServices] ISystemService systemService,
        [FromServices] Ipc.Interfaces.ILanriNorEnvService lanriNorEnvService,
        CancellationToken cancellationToken = default)
    {
        // The environment service injected here is handed on to the system service, which carries
        // out the update with it.
        var result = await systemService.UpdateUserFoldersAsync(userFolders, lanriNorEnvService, cancellationToken);
        return HandleResult(result);
    }
}
