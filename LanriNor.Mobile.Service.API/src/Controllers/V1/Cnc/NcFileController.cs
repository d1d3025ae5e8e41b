/*
 * Legacy version 1 endpoints that start a CNC interface run for one NC file on one port, in either
 * the import or the export direction. Each action first asks the permission service whether the
 * caller's UserNr may access the file, and calls RunCNCInterfaceAsync only on a true answer. A
 * false answer becomes a General.Validation error, and HandleResult turns the ErrorOr outcome into
 * the HTTP response.
 */
using Asp.Versioning;
using ErrorOr;
using Microsoft.AspNetCore.Mvc;
using LanriNor.Mobile.Service.Application.Services;
using LanriNor.Mobile.Service.Infrastructure.Extensions;

namespace LanriNor.Mobile.Service.API.Controllers.V1.Cnc;

[Obsolete("This is a legacy API that will never be improved. Use the newer API version instead.")]
[ApiVersion(1)]
[ApiExplorerSettings(GroupName = "LanriNor Mobile Legacy API")]
public sealed class NcFileController : ApiControllerBase
{
    [Obsolete("This is a legacy API that will never be improved. Use the newer API version instead.")]
    [ProducesResponseType(StatusCodes.Status204NoContent)]
    [HttpPost("{fileNr}/ncports/{portNr}/import")]
    public async Task<ActionResult> RunCNCImportInterface(
        int fileNr,
        int portNr,
        [FromServices] ICncService cncService,
        [FromServices] ICncPermissionService cncPermissionService,
        CancellationToken cancellationToken = default)
    {
        // ThenAsync runs the lambda only when the access check returned a value, and errors from
        // the check pass straight through. The false argument selects the import direction.
        ErrorOr<Success> result = await cncPermissionService.CanAccessNCFileAsync(HttpContext.UserInfo().UserNr, fileNr, cancellationToken)
            .ThenAsync(async isAllowed => isAllowed
                ? await cncService.RunCNCInterfaceAsync(fileNr, portNr, false, cancellationToken)
                : Error.Validation("General.Validation", "No permission to import the NCFile"));

        return HandleResult(result);
    }

    [Obsolete("This is a legacy API that will never be improved. Use the newer API version instead.")]
    [ProducesResponseType(StatusCodes.Status204NoContent)]
    [HttpPost("{fileNr}/ncports/{portNr}/export")]
    public async Task<ActionResult> RunCNCExportInterface(
        int fileNr,
        int portNr,
        [FromServices] ICncService cncService,
        [FromServices] ICncPermissionService cncPermissionService,
        CancellationToken cancellationToken = default)
    {
        // Same flow as the import action, but passing true to RunCNCInterfaceAsync selects export.
        ErrorOr<Success> result = await cncPermissionService.CanAccessNCFileAsync(HttpContext.UserInfo().UserNr, fileNr, cancellationToken)
            .ThenAsync(async isAllowed => isAllowed
                ? await cncService.RunCNCInterfaceAsync(fileNr, portNr, true, cancellationToken)
                : Error.Validation("General.Validation", "No permission to export the NCFile"));

        return HandleResult(result);
    }
}
