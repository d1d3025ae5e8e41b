using Asp.Versioning;
using ErrorOr;
using Microsoft.AspNetCore.Mvc;
using LanriNor.Mobile.Service.Application.Services;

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
        CancellationToken cancellationToken = default)
    {
        ErrorOr<Success> result = await cncService.RunCNCInterfaceAsync(fileNr, portNr, false, cancellationToken);

        return HandleResult(result);
    }

    [Obsolete("This is a legacy API that will never be improved. Use the newer API version instead.")]
    [ProducesResponseType(StatusCodes.Status204NoContent)]
    [HttpPost("{fileNr}/ncports/{portNr}/export")]
    public async Task<ActionResult> RunCNCExportInterface(
        int fileNr,
        int portNr,
        [FromServices] ICncService cncService,
        CancellationToken cancellationToken = default)
    {
        ErrorOr<Success> result = await cncService.RunCNCInterfaceAsync(fileNr, portNr, true, cancellationToken);

        return HandleResult(result);
    }
}
