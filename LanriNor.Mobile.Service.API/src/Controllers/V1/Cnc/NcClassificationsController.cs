/*
 * Serves read-only OData queries over NC folder status rows from the WT data context without
 * change tracking. Get keeps only statuses reachable through a role that is linked to the calling
 * user. GetById selects a row by its Nr and leaves the result shaping to the query options.
 */
using System.Linq;
using LanriNor.Mobile.Service.Application.Dtos.OData;
using LanriNor.Mobile.Service.Infrastructure.Extensions;
using LanriNor.Mobile.Service.Infrastructure.Persistence;
using LanriNor.Mobile.Shared.Domain.Entities.Data;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.OData.Query;
using Microsoft.EntityFrameworkCore;

namespace LanriNor.Mobile.Service.API.Controllers.V1.Cnc;

public sealed class NcClassificationsController
	: ApiControllerBase
{
	private readonly WTDataDbContext _wtDataContext;

	/// <summary>
	/// ctor
	/// </summary>
	public NcClassificationsController(WTDataDbContext wtDataContext)
	{
		_wtDataContext = wtDataContext;
	}

	/// <summary>
	/// Get the NcStatus items visible to the current user's roles
	/// </summary>
	[ProducesResponseType(200, Type = typeof(ODataResult))]
	[HttpGet]
	public ODataResult Get(ODataQueryOptions<NcfolderStati> options)
	{
		var uiInfo = HttpContext.UserInfo();
		// A status is kept when any of its role links has a user role with any app-user link whose
		// AppUserId equals the Id from the request's user info.
		var queryable = _wtDataContext.NcfolderStatis.AsNoTracking().Where(x => x.NcroleFolderStatis
			.Any(r => r.UserRole.AppUserRoleLinks.Any(x => x.AppUserId == uiInfo.Id)));

		return options.Query(queryable);
	}

	[ProducesResponseType(typeof(NcfolderStati), StatusCodes.Status200OK)]
	[ProducesResponseType(StatusCodes.Status404NotFound)]
	[HttpGet("{id}")]
	[EnableQuery]
	public ActionResult<NcfolderStati> GetById(int id
		, ODataQueryOptions<NcfolderStati> options)
	{
		// Nr is the key matched against the route id.
		var queryable = _wtDataContext.NcfolderStatis.AsNoTracking().Where(x => x.Nr == id);

		return options.QuerySingle(queryable);
	}
}
