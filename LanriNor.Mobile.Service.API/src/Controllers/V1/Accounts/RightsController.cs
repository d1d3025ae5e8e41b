#region Using

using LanriNor.Mobile.Service.Application.Dtos.OData;
using LanriNor.Mobile.Service.Application.Services;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.OData.Query;

#endregion

namespace LanriNor.Mobile.Service.API.Controllers.V1.Accounts;

/// <summary>
/// Unlike the command endpoints in the roles and users controllers, this controller carries no
/// rights attribute, so reading rights needs only what the base controller requires.
/// </summary>
public sealed class RightsController(
    IAccountService accountService) : ApiControllerBase
{
    #region Query API

    /// <summary>
    /// Retrieves a queryable collection of user rights, allowing filtering, sorting, selection, and paging via OData syntax.
    /// </summary>
    /// <param name="options">The OData query options applied to the rights collection.</param>
    [ProducesResponseType(StatusCodes.Status200OK, Type = typeof(ODataResult))]
    [HttpGet]
    public ODataResult GetRights(ODataQueryOptions<AppUserRight> options)
    {
        // Query building and execution are left to the account service; the controller only passes
        // the client's OData options through.
        ODataResult result = accountService.GetRights(options);

        return result;
    }

    #endregion
}
