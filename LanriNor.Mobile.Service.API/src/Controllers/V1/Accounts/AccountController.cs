#region Using

using LanriNor.Mobile.Service.Application.Http.Account;
using LanriNor.Mobile.Service.Application.Services;

using Microsoft.AspNetCore.Mvc;

#endregion

namespace LanriNor.Mobile.Service.API.Controllers.V1.Accounts;

/// <summary>
/// Provides API endpoints for managing user accounts and account related operations.
/// </summary>
public sealed class AccountController(
    IAccountService accountService) : ApiControllerBase
{
    /// <summary>
    /// Retrieves account information for the current user.
    /// </summary>
    /// <returns>An <see cref="ActionResult"/> containing <see cref="AccountResponse"/>.</returns>
    [ProducesResponseType(typeof(AccountResponse), StatusCodes.Status200OK)]
    [HttpGet]
    public async Task<ActionResult<AccountResponse>> Get(CancellationToken cancellationToken = default)
    {
        // Both null-forgiving operators assume an authenticated caller; an anonymous request would
        // throw here rather than return a lookup failure.
        var authResult = 
            await accountService.GetAccountAsync(User.Identity!.Name!, cancellationToken);

        // HandleResult maps the ErrorOr outcome to an HTTP response, so the error codes returned
        // by the service decide the status the client sees.
        return HandleResult(authResult);
    }
}
