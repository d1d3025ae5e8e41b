/*
 * Serves a read-only GET endpoint that returns NC folder object file rows visible to the calling
 * user. The OData options are applied to a query that is already filtered by role.
 */
using Asp.Versioning;

using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.OData.Query;

using LanriNor.Mobile.Service.API.Controllers;
using LanriNor.Mobile.Service.Application.Dtos.OData;
using LanriNor.Mobile.Service.Domain;
using LanriNor.Mobile.Service.Infrastructure.Extensions;
using LanriNor.Mobile.Service.Infrastructure.Persistence;
using System.Linq;
using Microsoft.EntityFrameworkCore;

namespace LanriNor.Mobile.Service.API.Controllers.V1.Cnc;

public sealed class NcFolderObjectFilesController : ApiControllerBase
{
    private readonly WTDataDbContext _wtDataContext;

    public NcFolderObjectFilesController(WTDataDbContext wtDataContext)
    {
        _wtDataContext = wtDataContext;
    }

    [ProducesResponseType(200, Type = typeof(ODataResult))]
    [HttpGet]
    public ODataResult Get(ODataQueryOptions<Shared.Domain.Entities.Data.NcfoldersObjectsFile> options)
    {
        // Only the first element of the caller's user info is used, and it drives the role filter
        // below.
        var (userId, _) = HttpContext.UserInfo();

        // A row is kept only when its linked object type grants a role linked to the caller, so a
        // user with no role links gets an empty result.
        return options.Query(_wtDataContext.NcfoldersObjectsFiles
            .AsNoTracking()
            .Where(x => x.NcobjectsFilesNrNavigation.NcobjectTypeNrNavigation.NcroleObjectTypes.Any(r =>
                r.UserRole.AppUserRoleLinks.Any(u => u.AppUserId == userId)
            ))
        );
    }
}
