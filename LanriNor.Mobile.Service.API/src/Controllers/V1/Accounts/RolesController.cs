#region Using

using LanriNor.Mobile.Service.Application.Dtos.OData;
using LanriNor.Mobile.Service.Application.Http.Account;
using LanriNor.Mobile.Service.Application.Services;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

using ErrorOr;

using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.OData.Query;

#endregion

namespace LanriNor.Mobile.Service.API.Controllers.V1.Accounts;

/// <summary>
/// Provides API endpoints for managing application user roles, including creation, access, updates, and deletion of
/// roles and user-role associations.
/// </summary>
public sealed class RolesController(
    IAccountService accountService) : ApiControllerBase
{
    #region Query API

    /// <summary>
    /// Retrieves a queryable collection of AppUserRole objects, allowing filtering, sorting, selection, and paging via
    /// OData syntax.
    /// </summary>
    /// <param name="options">The OData query options used to apply filtering, sorting, projection, and paging to the result set. Must
    /// not be null.</param>
    /// <returns>An ODataResult containing the queryable collection of AppUserRole objects that match the specified query options.</returns>
    [ProducesResponseType(StatusCodes.Status200OK, Type = typeof(ODataResult))]
    [HttpGet]
    public ODataResult Get(ODataQueryOptions<AppUserRole> options)
    {
        // No rights attribute applies here, so any caller admitted by the base controller can list
        // roles, while creating, changing and deleting them needs the admin right.
        ODataResult result = accountService.GetRoles(options);

        return result;
    }

    /// <summary>
    /// Retrieves an AppUserRole by its unique identifier, applying optional OData query options for filtering,
    /// sorting, selection, and paging.
    /// </summary>
    /// <param name="id">The unique identifier of the AppUserRole to retrieve.</param>
    /// <param name="options">The OData query options used to modify the returned result, such as filtering or field selection.</param>
    /// <returns>An ActionResult containing the AppUserRole if found; otherwise, a NotFound result.</returns>
    [ProducesResponseType(typeof(AppUserRole), StatusCodes.Status200OK)]
    [ProducesResponseType(StatusCodes.Status404NotFound)]
    [HttpGet("{id}")]
    [EnableQuery]
    public ActionResult GetById(int id, ODataQueryOptions<AppUserRole> options)
    {
        // The service returns a query for the role rather than a loaded entity, which lets
        // QuerySingle apply the caller's $select or $expand before anything is read.
        var itemToReturn = accountService.GetRole(id);

        // An empty query from an unknown id becomes a 404 here, not inside the service.
        return options.QuerySingle(itemToReturn);
    }
    #endregion

    #region Command API

    /// <summary>
    /// Creates a new user role asynchronously.
    /// </summary>
    /// <param name="role">The role to be created. Cannot be null.</param>
    /// <param name="cancellationToken">A cancellation token that can be used to cancel the operation.</param>
    /// <returns>An IActionResult that indicates the result of the creation operation. Returns HTTP 204 if the role is
    /// successfully created.</returns>
    [LanriNor.Mobile.Service.API.Features.RightsAuthorize(
        LanriNor.Mobile.Shared.Domain.Models.WtRight.WtAdmin)]
    [ProducesResponseType(StatusCodes.Status204NoContent)]
    [HttpPost]
    public async Task<ActionResult> Create([FromBody] AppUserRole role, CancellationToken cancellationToken = default)
    {
        // The role is passed to the service exactly as bound from the body; any checks on its
        // fields happen in the service and surface through the returned ErrorOr.
        ErrorOr<Created> result =
            await accountService.CreateRoleAsync(role, cancellationToken);

        // A successful Created result is rendered by HandleResult, matching the 204 declared above
        // rather than a 201 with a location.
        return HandleResult(result);
    }

    /// <summary>
    /// Updates an existing user role in the system.
    /// </summary>
    /// <param name="role">The user role to update. Must not be null and must have a valid identifier.</param>
    /// <param name="cancellationToken">A cancellation token that can be used to cancel the operation.</param>
    /// <returns>An IActionResult that indicates the result of the update operation.</returns>
    [LanriNor.Mobile.Service.API.Features.RightsAuthorize(
        LanriNor.Mobile.Shared.Domain.Models.WtRight.WtAdmin)]
    [ProducesResponseType(StatusCodes.Status204NoContent)]
    [HttpPut]
    public async Task<ActionResult> Update([FromBody] AppUserRole role, CancellationToken cancellationToken = default)
    {
        // The role to change is identified by the key inside the body, since this route has no id
        // segment.
        var result = await accountService.UpdateRoleAsync(role, cancellationToken);

        // A missing role or a validation error comes back as an ErrorOr error and is turned into
        // the matching status by HandleResult.
        return HandleResult(result);
    }

    /// <summary>
    /// Asynchronously deletes the specified user role.
    /// </summary>
    /// <param name="id">The unique identifier of the role to delete.</param>
    /// <param name="cancellationToken">A cancellation token that can be used to cancel the delete operation.</param>
    /// <returns>An IActionResult indicating the result of the delete operation. Returns 204 No Content if the role is
    /// successfully deleted.</returns>
    [LanriNor.Mobile.Service.API.Features.RightsAuthorize(
        LanriNor.Mobile.Shared.Domain.Models.WtRight.WtAdmin)]
    [ProducesResponseType(StatusCodes.Status204NoContent)]
    [HttpDelete("{id}")]
    public async Task<ActionResult> Delete(int id, CancellationToken cancellationToken = default)
    {
        // Whether deleting a role also removes its user links is decided in the service; the
        // controller passes only the id.
        var result = await accountService.DeleteRoleAsync(id, cancellationToken);

        return HandleResult(result);
    }

    /// <summary>
    /// Asynchronously creates a link between the specified user and role.
    /// </summary>
    /// <param name="id">The unique identifier of the role to which the user will be linked.</param>
    /// <param name="userId">The unique identifier of the user to be linked to the specified role.</param>
    /// <param name="cancellationToken">A cancellation token that can be used to cancel the operation.</param>
    /// <returns>An IActionResult that indicates the result of the operation. Returns HTTP 204 if the operation succeeds.</returns>
    [LanriNor.Mobile.Service.API.Features.RightsAuthorize(
        LanriNor.Mobile.Shared.Domain.Models.WtRight.WtAdmin)]
    [ProducesResponseType(StatusCodes.Status204NoContent)]
    [HttpPost("{id}/Users/{userId}")]
    public async Task<ActionResult> CreateUserRoleLink(int id, int userId, CancellationToken cancellationToken = default)
    {
        // The role id comes first and the user id second, mirroring the route; swapping them would
        // link the wrong records without any type error, as both are int.
        var result =
            await accountService.CreateUserRoleLinkAsync(id, userId, cancellationToken);

        // A duplicate link or an unknown user or role is reported through the ErrorOr result, not
        // by an exception here.
        return HandleResult(result);
    }

    /// <summary>
    /// Asynchronously deletes the link between a user and a role.
    /// </summary>
    /// <param name="id">The unique identifier of the role.</param>
    /// <param name="userId">The unique identifier of the user to be unlinked from the role.</param>
    /// <param name="cancellationToken">A cancellation token that can be used to cancel the operation.</param>
    /// <returns>An IActionResult that returns HTTP 204 No Content if the operation succeeds.</returns>
    [LanriNor.Mobile.Service.API.Features.RightsAuthorize(
        LanriNor.Mobile.Shared.Domain.Models.WtRight.WtAdmin)]
    [ProducesResponseType(StatusCodes.Status204NoContent)]
    [HttpDelete("{id}/Users/{userId}")]
    public async Task<ActionResult> DeleteUserRoleLink(int id, int userId, CancellationToken cancellationToken = default)
    {
        // Argument order again follows the route, role id first and user id second.
        var result =
            await accountService.DeleteUserRoleLinkAsync(id, userId, cancellationToken);

        return HandleResult(result);
    }

    /// <summary>
    /// Changes all rights from a role. 
    /// </summary>
    /// <param name="id">The unique identifier of the user role to update. Must correspond to an existing role.</param>
    /// <param name="payload">The payload that contains the user role information to be updated.</param>
    /// <param name="cancellationToken">A cancellation token that can be used to cancel the operation.</param>
    /// <returns>An asynchronous task that returns a status code 204 if the rights were changed.</returns>
    [LanriNor.Mobile.Service.API.Features.RightsAuthorize(
        LanriNor.Mobile.Shared.Domain.Models.WtRight.WtAdmin)]
    [ProducesResponseType(StatusCodes.Status204NoContent)]
    [HttpPut("{id}/Rights")]
    public async Task<ActionResult> UpdateRoleRights(
        int id, [FromBody] RoleRightsChangePayload payload, CancellationToken cancellationToken = default)
    {
        // The whole set of rights for the role is replaced from the payload, so rights left out of
        // it are removed rather than kept.
        var result =
            await accountService.UpdateRoleRightsAsync(id, payload, cancellationToken);

        // A role id that matches no role is expected to come back as an error from the service and
        // reach the client through HandleResult.
        return HandleResult(result);
    }
    #endregion
}
