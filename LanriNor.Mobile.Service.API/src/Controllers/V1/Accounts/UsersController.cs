#region Using

using LanriNor.Mobile.Service.Application.Dtos.OData;
using LanriNor.Mobile.Service.Application.Services;
using LanriNor.Mobile.Service.Infrastructure.Extensions;
using LanriNor.Mobile.Service.Infrastructure.Persistence;
using LanriNor.Mobile.Shared.Domain.Dtos.Users;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

using ErrorOr;

using Microsoft.AspNetCore.Http.HttpResults;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.OData.Query;

#endregion

namespace LanriNor.Mobile.Service.API.Controllers.V1.Accounts;

/// <summary>
/// Provides API endpoints for managing application users, including queries, creation, updates, deletion, and roles
/// assignment.
/// </summary>
public sealed class UsersController(
    IAccountService accountService) : ApiControllerBase
{
    #region Query API

    /// <summary>
    /// Retrieves a queryable collection of users, allowing filtering, sorting, selection, and paging via OData syntax.
    /// </summary>
    /// <param name="options">The OData query options used to filter, sort, select, and page the user collection. Cannot be null.</param>
    /// <returns>An ODataResult containing the queryable collection of AppUser objects that match the specified query options.</returns>
    [ProducesResponseType(StatusCodes.Status200OK, Type = typeof(ODataResult))]
    [HttpGet]
    public ODataResult GetUsers(ODataQueryOptions<AppUser> options)
    {
        // The user list is open to any caller passing the base controller's checks; only the
        // command endpoints below demand the admin right.
        ODataResult result = accountService.GetUsers(options);

        return result;
    }
    #endregion

    #region Command API

    /// <summary>
    /// Creates a new user account based on the supplied user data.
    /// </summary>
    /// <param name="user">The user data used to create the new user account. Cannot be null.</param>
    /// <param name="cancellationToken">A cancellation token that can be used to cancel the operation.</param>
    /// <returns>An IActionResult that represents the result of the operation. Returns HTTP 204 if the user is successfully
    /// created.</returns>
    [LanriNor.Mobile.Service.API.Features.RightsAuthorize(
        LanriNor.Mobile.Shared.Domain.Models.WtRight.WtAdmin)]
    [ProducesResponseType(StatusCodes.Status204NoContent)]
    [HttpPost]
    public async Task<ActionResult> CreateUser([FromBody] UserDto user, CancellationToken cancellationToken = default)
    {
        var result =
            await accountService.CreateUserAsync(user, cancellationToken);

        return HandleResult(result);
    }

    /// <summary>
    /// Updates an existing application user's information.
    /// </summary>
    /// <param name="user">The user information to update. Must not be null and must contain a valid user identifier.</param>
    /// <param name="cancellationToken">A cancellation token that can be used to cancel the operation.</param>
    /// <returns>An IActionResult indicating the result of the update operation. Returns HTTP 204 if the update succeeds.</returns>
    [LanriNor.Mobile.Service.API.Features.RightsAuthorize(
        LanriNor.Mobile.Shared.Domain.Models.WtRight.WtAdmin)]
    [ProducesResponseType(StatusCodes.Status204NoContent)]
    [HttpPut]
    public async Task<ActionResult> UpdateUser([FromBody] UserDto user, CancellationToken cancellationToken = default)
    {
        // The true flag marks this as the admin path, unlike the profile endpoint below, which
        // passes false for a self-service update.
        var result =
            await accountService.UpdateUserAsync(user, true, cancellationToken);

        return HandleResult(result);
    }

    /// <summary>
    /// Updates the profile of the current application user.
    /// </summary>
    [ProducesResponseType(StatusCodes.Status204NoContent)]
    [HttpPut("/api/wt/v{version:apiVersion}/Me/Profile")]
    public async Task<ActionResult> UpdateMyInfo([FromBody] UserDto user, CancellationToken cancellationToken = default)
    {
        // Item1 of the caller's user info is taken as the caller's own user id.
        var userInfo = HttpContext.UserInfo();
        // Overwriting the body's id ties the update to the signed-in user, so a client cannot edit
        // another account by sending a different AppUserId.
        user.AppUserId = userInfo.Item1;

        // Passing false selects the non-admin update path, which is how this route works without
        // the admin rights attribute.
        var result = await accountService.UpdateUserAsync(user, false, cancellationToken);

        return HandleResult(result);
    }

    /// <summary>
    /// Deletes the user account with the specified identifier.
    /// </summary>
    /// <param name="id">The unique identifier of the user account to delete.</param>
    /// <param name="cancellationToken">A cancellation token that can be used to cancel the operation.</param>
    /// <returns>An IActionResult indicating the result of the deletion operation. Returns HTTP 204 if the user is successfully
    /// deleted.</returns>
    [LanriNor.Mobile.Service.API.Features.RightsAuthorize(
        LanriNor.Mobile.Shared.Domain.Models.WtRight.WtAdmin)]
    [ProducesResponseType(StatusCodes.Status204NoContent)]
    [HttpDelete("{id}")]
    public async Task<ActionResult> DeleteUser(int id, CancellationToken cancellationToken = default)
    {
        // Only the id is passed; whether the user's role links are removed along with the user is
        // decided in the service.
        var result = await accountService.DeleteUserAsync(id, cancellationToken);

        return HandleResult(result);
    }
    #endregion
}
