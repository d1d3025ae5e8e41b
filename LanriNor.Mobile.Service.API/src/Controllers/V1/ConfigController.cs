/*
 * Exposes HTTP endpoints to read, save and delete configuration entries. Each action hands its
 * request to IConfigService and passes the service's ErrorOr result to the base class's
 * HandleResult. System entries sit under "share/{key}" and the caller's own entries under
 * "me/{key}". The remaining routes list entries through OData options or delete them by numeric id
 * or by key. The user routes and the system save take the name of the signed-in identity and
 * lower-case it before calling the service.
 */
using ErrorOr;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.OData.Query;
using LanriNor.Mobile.Service.Application.Dtos.OData;
using LanriNor.Mobile.Service.Application.Http;
using LanriNor.Mobile.Service.Application.Services;
using LanriNor.Mobile.Shared.Domain.Entities.Web;

namespace LanriNor.Mobile.Service.API.Controllers.V1;

/// <summary>
/// Keeps the controller out of API explorer metadata, so documentation generators such as Swagger
/// don't list these routes; routing itself is unaffected.
/// </summary>
[ApiExplorerSettings(IgnoreApi = true)]
public sealed class ConfigController : ApiControllerBase
{
    readonly IConfigService _configService;

    public ConfigController(IConfigService configService)
    {
        _configService = configService;
    }

    #region Allgemein

    /// <summary>
    /// Get All Configs
    /// </summary>
    [ProducesResponseType(typeof(ODataResult), 200)]
    [HttpGet]
    public async Task<ActionResult<ODataResult>> GetAsync(ODataQueryOptions<UserData> options, CancellationToken cancellationToken = default)
    {
        // The OData query options are not applied here; they are passed to the service, which
        // builds the result.
        var configs = await _configService.GetAsync(options, cancellationToken);

        return HandleResult(configs);
    }
    #endregion

    #region System Share

    /// <summary>
    /// Get System Config By Key
    /// </summary>
    /// <param name="key">config key</param>
    [ProducesResponseType(typeof(string), 200)]
    [ProducesResponseType(404)]
    [HttpGet("share/{key}")]
    public async Task<ActionResult<string>> GetSystemConfig(string key, CancellationToken cancellationToken = default)
    {
        var config = await _configService.GetSystemConfigAsync(key, cancellationToken);

        return HandleResult(config);
    }

    /// <summary>
    /// save config by key
    /// </summary>
    /// <param name="key">config key</param>
    /// <param name="data">data of config</param>
    [ProducesResponseType(204)]
    [HttpPost("share/{key}")]
    public async Task<ActionResult> SaveSystemConfig(string key, [FromBody] CreateUpdateConfigRequest data, CancellationToken cancellationToken = default)
    {
        // Assumes an authenticated identity that has a name; the null-forgiving operators add no
        // runtime check. Lower-casing means "ADMIN" and "admin" reach the service as the same
        // user.
        var username = HttpContext.User.Identity!.Name!.ToLower();

        var config = await _configService.SaveSystemConfigAsync(username, key, data.Data, cancellationToken);

        return HandleResult(config);
    }
    #endregion

    #region User
    /// <summary>
    /// Get User Config By Key
    /// </summary>
    /// <param name="key">config key</param>
    [ProducesResponseType(typeof(string), 200)]
    [ProducesResponseType(404)]
    [HttpGet("me/{key}")]
    public async Task<ActionResult<string>> GetUserConfig(string key, CancellationToken cancellationToken = default)
    {
        // The key is looked up for the calling user only: the lower-cased identity name selects
        // whose entry is read.
        var username = HttpContext.User.Identity!.Name!.ToLower();

        var config = await _configService.GetUserConfigAsync(username, key, cancellationToken);

        return HandleResult(config);
    }

    /// <summary>
    /// save config by key
    /// </summary>
    /// <param name="key">config key</param>
    /// <param name="data">data of config</param>
    [ProducesResponseType(204)]
    [HttpPost("me/{key}")]
    public async Task<IActionResult> SaveUserConfig(string key, [FromBody] CreateUpdateConfigRequest data, CancellationToken cancellationToken = default)
    {
        var username = HttpContext.User.Identity!.Name!.ToLower();

        // Only the Data property of the body is forwarded, together with the caller's name and the
        // route key.
        var config = await _configService.SaveUserConfigAsync(username, key, data.Data, cancellationToken);

        return HandleResult(config);
    }

    #endregion

    #region Allgemein

    /// <summary>
    /// delete Config by id
    /// </summary>
    /// <param name="id">id of config</param>
    [ProducesResponseType(404)]
    [ProducesResponseType(204)]
    [HttpDelete("{id}")]
    public async Task<ActionResult> DeleteConfig(int id, CancellationToken cancellationToken = default)
    {
        // Deletes by numeric id. The string overload below uses the "{key}/bykey" template, so the
        // two DeleteConfig actions never share a route.
        var config = await _configService.DeleteConfigAsync(id, cancellationToken);

        return HandleResult(config);
    }
    /// <summary>
    /// delete Config by key
    /// </summary>
    [ProducesResponseType(404)]
    [ProducesResponseType(204)]
    [HttpDelete("{key}/bykey")]
    public async Task<ActionResult> DeleteConfig(string key, CancellationToken cancellationToken = default)
    {
        // The string argument selects the key-based overload of DeleteConfigAsync.
        var config = await _configService.DeleteConfigAsync(key, cancellationToken);

        return HandleResult(config);
    }
    #endregion
}
