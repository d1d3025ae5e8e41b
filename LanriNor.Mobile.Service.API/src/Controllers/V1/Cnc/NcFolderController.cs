/*
 * Serves CNC folder endpoints under API version 1: uploading a file into a folder, copying a
 * stored file into a folder, running a folder's special function, and listing ports for a folder
 * and file pair. An upload passes a folder-access check, then a file-access check on the file
 * name, then the service upload. Each ErrorOr step short-circuits, so a denied check becomes a
 * validation error that HandleResult turns into the response. Copying fetches the source content
 * and routes it through the same upload method, so the target folder is checked too. The special
 * function is handed to NcFoldersController.
 */
using Asp.Versioning;
using ErrorOr;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.OData.Query;
using Microsoft.EntityFrameworkCore;
using LanriNor.Mobile.Service.Application.Dtos.Cnc;
using LanriNor.Mobile.Service.Application.Dtos.OData;
using LanriNor.Mobile.Service.Application.Services;
using LanriNor.Mobile.Service.Infrastructure.Extensions;
using LanriNor.Mobile.Service.Infrastructure.Persistence;
using LanriNor.Mobile.Shared.Domain;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.API.Controllers.V1.Cnc;

[Obsolete("This is a legacy API that will never be improved. Use the newer API version instead.")]
[ApiVersion(1)]
[ApiExplorerSettings(GroupName = "LanriNor Mobile Legacy API")]
public sealed class NcFolderController : ApiControllerBase
{
    [Obsolete("This is a legacy API that will never be improved. Use the newer API version instead.")]
    [ProducesResponseType(StatusCodes.Status204NoContent)]
    [ProducesResponseType(StatusCodes.Status400BadRequest)]
    [HttpPost("{nr}/ncfile/{fileName}")]
    public async Task<ActionResult> UploadNCFile(int nr, string fileName, [FromBody] byte[] fileContent, [FromServices] ICncService cncService,
        [FromServices] ICncPermissionService cncPermissionService, CancellationToken cancellationToken = default)
    {
        // Both checks use the caller's user number, but the upload itself is recorded against the
        // caller's workstation. A false folder check turns into a validation error, and the later
        // steps never run because ThenAsync skips errors.
        var createResult = await cncPermissionService.CanAccessNCFolderAsync(HttpContext.UserInfo().UserNr, nr, cancellationToken)
            .ThenAsync(async isAllowed => await isAllowed.IfTrueAsync(
                async () => await cncPermissionService.CanAccessNCFileAsync(HttpContext.UserInfo().UserNr, fileName, cancellationToken),
                () => Task.FromResult<ErrorOr<bool>>(Error.Validation("General.Validation", "No permission to upload into the NCFolder"))))
            .ThenAsync(async isAllowed => await isAllowed.IfTrueAsync(
                async () => await cncService.UploadNCFileAsync(HttpContext.UserInfo().Workstation, nr, fileName, fileContent, cancellationToken),
                () => Task.FromResult<ErrorOr<Created>>(Error.Validation("General.Validation", $"No permission to upload NCFile for type {Path.GetExtension(fileName)} under NCFolder {nr}"))));

        return HandleResult(createResult);
    }

    [Obsolete("This is a legacy API that will never be improved. Use the newer API version instead.")]
    [ProducesResponseType(StatusCodes.Status204NoContent)]
    [ProducesResponseType(StatusCodes.Status400BadRequest)]
    [HttpPost("{nr}/ncfile/html/{fileName}")]
    public async Task<ActionResult> UploadNCFileHtml(int nr, string fileName, [FromBody] string fileContent, [FromServices] ICncService cncService,
        [FromServices] ICncPermissionService cncPermissionService, CancellationToken cancellationToken = default)
    {
        // The string body is encoded as UTF-8 bytes and sent through the normal upload, so it gets
        // exactly the same permission checks and error responses.
        return await UploadNCFile(nr, fileName, System.Text.Encoding.UTF8.GetBytes(fileContent), cncService, cncPermissionService, cancellationToken);
    }

    [Obsolete("This is a legacy API that will never be improved. Use the newer API version instead.")]
    [ProducesResponseType(StatusCodes.Status204NoContent)]
    [ProducesResponseType(StatusCodes.Status400BadRequest)]
    [HttpPost("{ncFolderNr}/copyFrom/ncfile/{ncFileNr}")]
    public async Task<ActionResult> CopyNCFile(int ncFolderNr, int ncFileNr, [FromServices] ICncService cncService,
        [FromServices] ICncPermissionService cncPermissionService, CancellationToken cancellationToken = default)
    {
        // The source file must allow Retrieve for the caller before its content is read. Of the
        // returned tuple, Item1 is used as the bytes and Item3 as the file name; Item2 is ignored.
        var result = await cncPermissionService.CanDoNCFileAsync(HttpContext.UserInfo().UserNr, ncFileNr, [NCObjectAction.Retrieve], cancellationToken)
            .ThenAsync(async isAllowed => await isAllowed.IfTrueAsync(
                    () => cncService.GetNCFileContentAsync(ncFileNr, cancellationToken), () => Task.FromResult<ErrorOr<(byte[], string, string)>>(Error.Validation("General.Validation", "No permission to copy the file"))))
            .ThenAsync(async data => await UploadNCFile(ncFolderNr, Path.GetFileNameWithoutExtension(data.Item3) + " copied on " +
                DateTime.Now.ToString("yyyy-MM-dd HH-mm-ss") + Path.GetExtension(data.Item3), data.Item1, cncService, cncPermissionService, cancellationToken));

        // On success, the value is the ActionResult from UploadNCFile, which may itself be an
        // error response, and it is returned as is. Only errors from the retrieve check or the
        // content fetch reach HandleErrors.
        return result.Match<ActionResult>(result => result, HandleErrors);
    }

    [Obsolete("This is a legacy API that will never be improved. Use the newer API version instead.")]
    [ProducesResponseType(StatusCodes.Status204NoContent)]
    [HttpPost("{ncFolderNr}/specialFunction")]
    public async Task<ActionResult> RunSpecialFunction(int ncFolderNr, [FromServices] ICncService cncService, [FromServices] ICncPermissionService cncPermissionService, [FromServices] WTDataDbContext wtDataContext, CancellationToken cancellationToken = default)
    {
        // The delegate controller gets this request's ControllerContext so it sees the same
        // HttpContext and user.
        return await new NcFoldersController(wtDataContext) { ControllerContext = ControllerContext }.RunSpecialFunction(ncFolderNr, cncService, cncPermissionService, cancellationToken);
    }

    [Obsolete("This is a legacy API that will never be improved. Use the newer API version instead.")]
    [ProducesResponseType(typeof(ODataResult), StatusCodes.Status200OK)]
    [ProducesResponseType(StatusCodes.Status404NotFound)]
    [HttpGet("{ncFolderNr}/ncfile/{ncFileNr}/ncports")]
    public async Task<ActionResult> GetNCPorts(
        ODataQueryOptions<Ncport> options, int ncFolderNr, int ncFileNr,
        [FromServices] WTDataDbContext wtDataContext, CancellationToken cancellationToken = default)
    {
        // The folder is loaded here only for its machine number, and the file only for its object
        // type number. Either one missing gives a 404 before any port query is built.
        var ncFolder = await wtDataContext.Ncfolders.Where(x => x.Nr == ncFolderNr).FirstOrDefaultAsync(cancellationToken);
        if (ncFolder == null)
            return HandleError(Error.NotFound($"General.NotFound", "NCFolder does not exist"));

        var ncFile = await wtDataContext.NcobjectsFiles.Where(x => x.Nr == ncFileNr).FirstOrDefaultAsync(cancellationToken);
        if (ncFile == null)
            return HandleError(Error.NotFound($"General.NotFound", "NCFile does not exist"));

        // Ports are limited to the workstation named after the host running this service. The
        // OData options then apply the client's filter and paging to that untracked query.
        var ncPorts = options.Query(wtDataContext.Ncports.AsNoTracking()
            .Where(x => x.Workstation.Name == Environment.MachineName && x.NcmachineNr == ncFolder.NcmachineNr && x.NcobjectTypeNr == ncFile.NcobjectTypeNr).AsQueryable());

        return Ok(ncPorts);
    }
}
