/*
 * Reads and writes permissions through IPermissionServiceV2, injected through the constructor, and
 * turns its ErrorOr results into responses via HandleResult. The whole controller is left out of
 * the generated API description.
 */
using Asp.Versioning;
using ErrorOr;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using LanriNor.Mobile.Service.Application.Services;
using LanriNor.Mobile.Shared.Domain.Dtos.Dashboard.V2;

namespace LanriNor.Mobile.Service.API.Controllers.V2;

[ApiVersion("2")]
[ApiExplorerSettings(IgnoreApi = true)]
public sealed class PermissionsController : ApiControllerBase
{
    private readonly IPermissionServiceV2 _permissionService;

    public PermissionsController(IPermissionServiceV2 permissionService)
    {
        _permissionService = permissionService;
    }

    [ProducesResponseType(typeof(IEnumerable<PermissionDto>), StatusCodes.Status200OK)]
    [HttpGet]
    public async Task<ActionResult<IEnumerable<PermissionDto>>> Get(CancellationToken cancellationToken = default)
    {
        var result = await _permissionService.GetAsync(cancellationToken);

        return HandleResult(result);
    }

    [ProducesResponseType(StatusCodes.Status204NoContent)]
    [HttpPost()]
    public async Task<ActionResult> CreateOrUpdate([FromBody] PermissionDto permission, CancellationToken cancellationToken = default)
    {
        var result = await _permissionService.CreateOrUpdateAsync(permission, cancellationToken);

        return HandleResult(result);
    }

    [AllowAnonymous]
    [HttpPut("/api/permissions/accessdenied")]
    public ActionResult AccessDenied()
    {
        return BadRequest("Access is denied. You may not have permission for this.");
    }
}
