/*
 * Version 1 endpoints for NC files: an OData listing filtered by the caller's roles, a single
 * read, updates, content download, deletion and CNC import or export runs. Every action but the
 * listing asks ICncPermissionService first. Reads and interface runs use CanAccessNCFileAsync, and
 * changes use CanDoNCFileAsync with a list of NCObjectAction values. ICncService or the query is
 * called only when the answer is true. A false answer becomes a General.Validation error, and
 * HandleResult or HandleErrors produce the response.
 */
using System.Text;
using ErrorOr;
using Microsoft.AspNetCore.Http.Features;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.OData.Query;
using Microsoft.EntityFrameworkCore;
using LanriNor.Mobile.Service.Application.Dtos.Cnc;
using LanriNor.Mobile.Service.Application.Dtos.OData;
using LanriNor.Mobile.Service.Application.Http.Cnc;
using LanriNor.Mobile.Service.Application.Services;
using LanriNor.Mobile.Service.Infrastructure.Extensions;
using LanriNor.Mobile.Service.Infrastructure.Persistence;
using LanriNor.Mobile.Shared.Domain;
using LanriNor.Mobile.Shared.Domain.Dtos.Cnc;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.API.Controllers.V1.Cnc;

/// <summary>
/// CNC NC-Files Controller.
/// </summary>
public sealed class NcFilesController(WTDataDbContext wtDataContext) : ApiControllerBase
{
    [ProducesResponseType<ODataResult>(StatusCodes.Status200OK)]
    [HttpGet]
    public ODataResult Get(ODataQueryOptions<NcobjectsFile> options)
    {
        // The listing makes no per-file permission call. Instead the query keeps only files whose
        // object type is linked to a role with an AppUserRoleLink for this user Id, so a user with
        // no such role gets an empty result.
        int userId = HttpContext.UserInfo().Id;

        return options
            .Query(
                wtDataContext.NcobjectsFiles
                    .AsNoTracking()
                    .Include(x => x.NcobjectTypeNrNavigation)
                    .Where(x => x.NcobjectTypeNrNavigation.NcroleObjectTypes
                        .Any(nrot => nrot.UserRole.AppUserRoleLinks.Any(u => u.AppUserId == userId)))
            );
    }

    [ProducesResponseType(typeof(NcobjectsFile), StatusCodes.Status200OK)]
    [ProducesResponseType(StatusCodes.Status400BadRequest)]
    [ProducesResponseType(StatusCodes.Status404NotFound)]
    [HttpGet("{id}")]
    [EnableQuery]
    public async Task<ActionResult> GetById(
        int id,
        ODataQueryOptions<NcobjectsFile> options,
        [FromServices] ICncPermissionService cncPermissionService,
        CancellationToken cancellationToken
    )
    {
        // The check uses UserInfo().Id, and the single-row query is built only when access is
        // allowed. QuerySingle receives the OData options and the query filtered to this Nr. Then
        // is the synchronous form because building the result needs no await.
        var result = await cncPermissionService
            .CanAccessNCFileAsync(HttpContext.UserInfo().Id, id, cancellationToken)
            .Then(isAllowed => isAllowed
                ? options
                .QuerySingle(
                    wtDataContext.NcobjectsFiles
                        .AsNoTracking()
                        .Where(x => x.Nr == id)
                    ).ToErrorOr()
                : Error.Validation("General.Validation", "No permission to read the NCFile")
            );

        // On success the ActionResult from QuerySingle is returned as is; on any error
        // HandleErrors builds the response.
        return result.Match(
            result => result,
            HandleErrors
        );
    }


    [ProducesResponseType(StatusCodes.Status204NoContent)]
    [ProducesResponseType(StatusCodes.Status400BadRequest)]
    [HttpPut("{id}")]
    public async Task<ActionResult> Update(int id, [FromBody] NcFileUpdateRequest request, [FromServices] ICncService cncService, [FromServices] ICncPermissionService cncPermissionService, CancellationToken cancellationToken = default)
    {
        // The requested changes decide which actions must be permitted: Content asks for Modify,
        // Name for Rename, and RCState alone also for Modify. A request with Name and RCState but
        // no Content yields [Rename, Modify]. Modify is never added twice because the RCState
        // branch only runs when Content is null.
        var actions = new List<NCObjectAction>();

        if (request.Content is not null)
        {
            actions.Add(NCObjectAction.Modify);
        }

        if (request.Name is not null)
        {
            actions.Add(NCObjectAction.Rename);
        }

        if (request.RCState is not null && request.Content is null)
        {
            actions.Add(NCObjectAction.Modify);
        }

        // Permission is checked with UserInfo().Id, while the update itself gets UserInfo().UserId
        // and the request converted by ToDto.
        var result = await cncPermissionService
            .CanDoNCFileAsync(HttpContext.UserInfo().Id, id, actions, cancellationToken)
            .ThenAsync(async isAllowed => isAllowed
                ? await cncService.UpdateNCFileAsync(HttpContext.UserInfo().UserId, id, request.ToDto(), cancellationToken)
                : Error.Validation("General.Validation", "No permission to update the NCFile")
            );

        return HandleResult(result);
    }


    [ProducesResponseType(StatusCodes.Status204NoContent)]
    [ProducesResponseType(StatusCodes.Status400BadRequest)]
    [HttpPut("html/{id}")]
    public async Task<IActionResult> UpdateNCFileHtml(int id, [FromBody] string payload, [FromQuery] string name, [FromServices] ICncService cncService, [FromServices] ICncPermissionService cncPermissionService, CancellationToken cancellationToken = default)
    {
        // Wraps the plain string body as UTF-8 Content and the query name as Name. The same
        // permission rules then apply: Modify for the content and Rename when a name is given.
        ActionResult actionResult = await Update(
            id,
            new NcFileUpdateRequest
            {
                Content = Encoding.UTF8.GetBytes(payload),
                Name = name
            },
            cncService,
            cncPermissionService,
            cancellationToken
            );

        return actionResult;
    }


    [ProducesResponseType(StatusCodes.Status400BadRequest)]
    [HttpGet("{id}/Content")]
    public async Task<IActionResult> GetNCFileContent(int id, [FromQuery] bool? isForDownload, [FromServices] ICncService cncService, [FromServices] ICncPermissionService cncPermissionService, CancellationToken cancellationToken = default)
    {
        // GetNCFileFileNameAsync yields a path on disk, which is then served directly with
        // PhysicalFile.
        var result = await cncPermissionService
            .CanAccessNCFileAsync(HttpContext.UserInfo().Id, id, cancellationToken)
            .ThenAsync(async isAllowed => isAllowed
                ? await cncService.GetNCFileFileNameAsync(id, cancellationToken)
                : Error.Validation("General.Validation", "No permission to read content of the NCFile")
            );

        return result.Match(
            result =>
            {
                // Buffering is switched off so the file is sent as it is read rather than held by
                // the server. The null-conditional call skips this when no such feature is
                // present.
                HttpContext.Features.Get<IHttpResponseBodyFeature>()?.DisableBuffering();

                // A download name marks the response as an attachment, which is the default when
                // isForDownload is missing. False sends the file without a name so it can be shown
                // inline. In both cases the content type is built from the file's extension, and
                // the last argument disables range requests.
                if (isForDownload is null || isForDownload == true)
                {
                    return PhysicalFile(result, $"application/vnd.ms-pki.{Path.GetExtension(result)}", Path.GetFileName(result), false);
                }

                return PhysicalFile(result, $"application/vnd.ms-pki.{Path.GetExtension(result)}", false);
            },
            HandleErrors
            );
    }


    [ProducesResponseType(StatusCodes.Status204NoContent)]
    [HttpDelete("{id}")]
    public async Task<IActionResult> Delete(int id, [FromServices] ICncService cncService, [FromServices] ICncPermissionService cncPermissionService, CancellationToken cancellationToken = default)
    {
        // Deletion needs only the Delete action to be allowed.
        var result = await cncPermissionService
            .CanDoNCFileAsync(HttpContext.UserInfo().Id, id, [NCObjectAction.Delete], cancellationToken)
            .ThenAsync(async isAllowed => isAllowed
                ? await cncService.DeleteNCFileAsync(id, cancellationToken)
                : Error.Validation("General.Validation", "No permission to delete the NCFile")
            );

        return HandleResult(result);
    }

    [ProducesResponseType(StatusCodes.Status204NoContent)]
    [HttpPost("{fileNr}/ncports/{portNr}/import")]
    public async Task<ActionResult> RunCNCImportInterface(
        int fileNr,
        int portNr,
        [FromServices] ICncService cncService,
        [FromServices] ICncPermissionService cncPermissionService,
        CancellationToken cancellationToken = default
    )
    {
        // Same as the legacy import endpoint, except that access is checked with UserInfo().Id
        // rather than UserNr. False selects import.
        ErrorOr<Success> result = await cncPermissionService
            .CanAccessNCFileAsync(HttpContext.UserInfo().Id, fileNr, cancellationToken)
            .ThenAsync(async isAllowed => isAllowed
                ? await cncService.RunCNCInterfaceAsync(fileNr, portNr, false, cancellationToken)
                : Error.Validation("General.Validation", "No permission to import the NCFile")
            );

        return HandleResult(result);
    }

    [ProducesResponseType(StatusCodes.Status204NoContent)]
    [HttpPost("{fileNr}/ncports/{portNr}/export")]
    public async Task<ActionResult> RunCNCExportInterface(
        int fileNr,
        int portNr,
        [FromServices] ICncService cncService,
        [FromServices] ICncPermissionService cncPermissionService,
        CancellationToken cancellationToken = default
    )
    {
        // Export differs from import only by passing true to RunCNCInterfaceAsync.
        ErrorOr<Success> result = await cncPermissionService
            .CanAccessNCFileAsync(HttpContext.UserInfo().Id, fileNr, cancellationToken)
            .ThenAsync(async isAllowed => isAllowed
                ? await cncService.RunCNCInterfaceAsync(fileNr, portNr, true, cancellationToken)
                : Error.Validation("General.Validation", "No permission to export the NCFile")
            );

        return HandleResult(result);
    }
}
