/*
 * Keeps a version 1.0 POST endpoint, listed under its own API Explorer group, that runs one
 * transaction through ITransactionService.ProcessTransactionAsync, the same call
 * ActionsController.DoTransaction makes.
 */
using Asp.Versioning;

using ErrorOr;

using Microsoft.AspNetCore.Mvc;

using LanriNor.Mobile.Service.Application.Http;
using LanriNor.Mobile.Service.Application.Services;

namespace LanriNor.Mobile.Service.API.Controllers.V1.Logistics;

[Obsolete("This is a legacy API that will never be improved. Use the newer API version instead.")]
[ApiVersion(1.0)]
[ApiExplorerSettings(GroupName = "LanriNor Mobile Legacy API")]
public sealed class ActionController : ApiControllerBase
{
  [Obsolete("This is a legacy API that will never be improved. Use the newer API version instead.")]
  [HttpPost]
  public async Task<IActionResult> DoTransactionLegacy([FromBody] UnValidatedActionRequest data, [FromServices] ITransactionService transactionService, CancellationToken cancellationToken = default)
  {
    // The unvalidated body is converted with CreateDto before the service sees it, and the
    // request's cancellation token is passed on.
    var result = await transactionService.ProcessTransactionAsync(data.CreateDto(), cancellationToken);

    return HandleResult(result);
  }
}
