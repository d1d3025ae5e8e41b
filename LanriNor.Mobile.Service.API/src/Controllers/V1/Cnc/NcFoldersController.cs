/*
 * Serves HTTP endpoints for NC folders: OData listing and single lookups, thumbnail images,
 * updates, NC file upload and copy, a special-function download, and NC port lookup. Several
 * actions first ask the permission service whether the caller's workstation, read from the
 * request's user info, may access the folder or file. The follow-up work is chained through
 * ErrorOr so that a refusal or a service error becomes a handled error response. Single-folder
 * reads and images query the injected database context directly without change tracking.
 * UploadNCFileHtml and CopyNCFile both go through UploadNCFile, so its permission checks apply to
 * them as well.
 */
using ErrorOr;
using Microsoft.AspNetCore.Http.Features;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.OData.Deltas;
using Microsoft.AspNetCore.OData.Query;
using Microsoft.AspNetCore.OData.Routing.Controllers;
using Microsoft.EntityFrameworkCore;
using LanriNor.Mobile.Service.Application.Dtos.Cnc;
using LanriNor.Mobile.Service.Application.Dtos.OData;
using LanriNor.Mobile.Service.Application.Http.Cnc;
using LanriNor.Mobile.Service.Application.Services;
using LanriNor.Mobile.Service.Infrastructure.Extensions;
using LanriNor.Mobile.Service.Infrastructure.Persistence;
using LanriNor.Mobile.Service.Ipc.Interfaces;
using LanriNor.Mobile.Shared.Domain;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.API.Controllers.V1.Cnc
{
    /// <inheritdoc />
    public sealed class NcFoldersController : ApiControllerBase
    {
        /// <summary>
        /// Shared by GetById and GetImage; GetNCPorts takes its own instance from the action's
        /// service injection instead.
        /// </summary>
        private readonly WTDataDbContext _wtDataContext;

        /// <inheritdoc />
        public NcFoldersController(WTDataDbContext wtDataContext)
        {
            _wtDataContext = wtDataContext;
        }

        /// <inheritdoc />
        [ProducesResponseType(200, Type = typeof(ODataResult))]
        [HttpGet]
        public async Task<ActionResult<ODataResult>> Get(
            ODataQueryOptions<Ncfolder> options,
            [FromQuery] NcFolderRequest request,
            [FromServices] ICncService cncService,
            CancellationToken cancellationToken = default)
        {
            var workstation = HttpContext.UserInfo().workstation;
            // The service receives the raw OData options, the converted request and the caller's
            // workstation, and returns an ErrorOr that HandleResult turns into the response.
            var result = await cncService.GetNCFoldersAsync(options, request.ToDto(), workstation, cancellationToken);

            return HandleResult(result);
        }

        /// <inheritdoc />
        [ProducesResponseType(200, Type = typeof(Ncfolder))]
        [ProducesResponseType(404)]
        [HttpGet("{id}"), EnableQuery]
        public async Task<ActionResult> GetById(
            int id,
            ODataQueryOptions<Ncfolder> options,
            [FromServices] ICncPermissionService cncPermissionService,
            CancellationToken cancellationToken = default)
        {
            var userInfo = HttpContext.UserInfo();

            // An error from the permission service short-circuits Then, so the query never runs. A
            // plain refusal becomes a Validation error, not a 404. When allowed, QuerySingle
            // applies the OData options to the at most one folder whose Nr matches.
            var result = await cncPermissionService.CanAccessNCFolderAsync(userInfo.workstation, id, cancellationToken)
                .Then(isAllowed => isAllowed.IfTrue(
                    () => options.QuerySingle(_wtDataContext.Ncfolders.AsNoTracking().Where(x => x.Nr == id)).ToErrorOr(),
                    () => (ErrorOr<ActionResult>)Error.Validation(description: "No permission to read the NCFolder")));

            // On success the ActionResult built by QuerySingle is returned unchanged; any error
            // list goes to HandleErrors.
            return result.Match(result => result, HandleErrors);
        }

        /// <inheritdoc />
        [ProducesResponseType(404)]
        [HttpGet("{id}/image")]
        public async Task<IActionResult> GetImage(
            int id,
            [FromQuery] int? width,
            [FromQuery] int? height,
            [FromServices] IToolImageService imageSvc,
            CancellationToken cancellationToken = default)
        {
            // Only the Picture column is loaded, and no permission check is made. A missing folder
            // and a folder without a picture both yield null here and so both end in NotFound.
            var thumb = await _wtDataContext.Ncfolders.AsNoTracking().Where(x => x.Nr == id).Select(x => x.Picture).FirstOrDefaultAsync(cancellationToken);
            if (thumb == null) return NotFound();
            // Each omitted dimension falls back to 50 on its own, so ?width=200 alone produces a
            // 200x50 JPEG.
            return File(await imageSvc.ConvertDrawingToJpgAsync(new ConvertDrawingToJpgReq() { Image = thumb, Width = width.HasValue ? (int)width.Value : 50, Height = height.HasValue ? (int)height.Value : 50 }), "image/jpg");
        }
        /// <param name="cncService">Injected by DI.</param>
        /// <param name="cncPermissionService">Injected by DI.</param>
        [ProducesResponseType(204)]
        [ProducesResponseType(400)]
        [HttpPut("{id}")]
        public async Task<IActionResult> Update(
            int id,
            [FromBody] NcFolderUpdateRequest request,
            [FromServices] ICncService cncService,
            [FromServices] ICncPermissionService cncPermissionService,
            CancellationToken cancellationToken = default)
        {
            var userInfo = HttpContext.UserInfo();

            // The update runs only after access to the folder is confirmed; a refusal yields a
            // Validation error and never reaches the service.
            var result = await cncPermissionService.CanAccessNCFolderAsync(userInfo.workstation, id, cancellationToken)
                .ThenAsync(async isAllowed => await isAllowed.IfTrueAsync(
                    async () => await cncService.UpdateNCFolderAsync(id, request.ToDto(), cancellationToken),
                    () => Task.FromResult((ErrorOr<Success>)Error.Validation(description: "No permission to update the NCFolder"))));

            return HandleResult(result);
        }

        /// <param name="cncService">Injected by DI</param>
        /// <param name="cncPermissionService">Injected by DI</param>
        [ProducesResponseType(204)]
        [ProducesResponseType(400)]
        [HttpPost("{nr}/ncfile/{fileName}")]
        public async Task<ActionResult> UploadNCFile(
            int nr,
            string fileName,
            [FromBody] byte[] fileContent,
            [FromServices] ICncService cncService,
            [FromServices] ICncPermissionService cncPermissionService,
            CancellationToken cancellationToken = default)
        {
            // Three steps run in sequence, and each runs only if the previous one returned true
            // without error: folder access by number, file access judged by the file name, then
            // the upload recorded under the caller's issuer. A refusal at the first or second step
            // produces its own Validation message. The second message names only the file's
            // extension and the folder number.
            var result = await cncPermissionService.CanAccessNCFolderAsync(HttpContext.UserInfo().workstation, nr, cancellationToken)
                .ThenAsync(async isAllowed => await isAllowed.IfTrueAsync(
                    async () => await cncPermissionService.CanAccessNCFileAsync(HttpContext.UserInfo().workstation, fileName, cancellationToken),
                    () => Task.FromResult((ErrorOr<bool>)Error.Validation(description: "No permission to upload into the NCFolder"))))
                .ThenAsync(async isAllowed => await isAllowed.IfTrueAsync(
                    async () => await cncService.UploadNCFileAsync(HttpContext.UserInfo().issuer, nr, fileName, fileContent, cancellationToken),
                    () => Task.FromResult((ErrorOr<Created>)Error.Validation(description: $"No permission to upload NCFile for type {Path.GetExtension(fileName)} under NCFolder {nr}"))));

            return HandleResult(result);
        }

        /// <inheritdoc />
        [ProducesResponseType(204)]
        [ProducesResponseType(400)]
        [HttpPost("{nr}/ncfile/html/{fileName}")]
        public async Task<ActionResult> UploadNCFileHtml(
            int nr,
            string fileName,
            [FromBody] string fileContent,
            [FromServices] ICncService cncService,
            [FromServices] ICncPermissionService cncPermissionService,
            CancellationToken cancellationToken = default)
        {
            // The text body is encoded as UTF-8 bytes and sent through the byte upload path, so
            // the same three permission steps apply.
            return await UploadNCFile(nr, fileName, System.Text.Encoding.UTF8.GetBytes(fileContent), cncService, cncPermissionService, cancellationToken);
        }

        /// <inheritdoc />
        [ProducesResponseType(204)]
        [ProducesResponseType(400)]
        [HttpPost("{ncFolderNr}/copyFrom/ncfile/{ncFileNr}")]
        public async Task<ActionResult> CopyNCFile(
            int ncFolderNr,
            int ncFileNr,
            [FromServices] ICncService cncService,
            [FromServices] ICncPermissionService cncPermissionService,
            CancellationToken cancellationToken = default)
        {
            // The source file needs Retrieve permission here. Access to the target folder and the
            // file-type check come from UploadNCFile. The copy is renamed with a local timestamp
            // before the extension, so part.nc becomes "part copied on yyyy-MM-dd HH-mm-ss.nc".
            // Hyphens replace colons in the time part.
            var result = await cncPermissionService.CanDoNCFileAsync(HttpContext.UserInfo().workstation, ncFileNr, (List<NCObjectAction>)[NCObjectAction.Retrieve], cancellationToken)
                .ThenAsync(async isAllowed => await isAllowed.IfTrueAsync(
                    async () => await cncService.GetNCFileContentAsync(ncFileNr, cancellationToken),
                    () => Task.FromResult((ErrorOr<(byte[] fileContent, string contentType, string fileName)>)Error.Validation(description: "No permission to copy the file"))))
                .ThenAsync(async data => await
                    UploadNCFile(ncFolderNr, Path.GetFileNameWithoutExtension(data.fileName) + " copied on " + DateTime.Now.ToString("yyyy-MM-dd HH-mm-ss") + Path.GetExtension(data.fileName), data.fileContent, cncService, cncPermissionService, cancellationToken));

            // The last step already yields an ActionResult, with upload errors converted inside
            // UploadNCFile. Only errors from the permission check or the content lookup reach
            // HandleErrors here.
            return result.Match(result => result, HandleErrors);
        }

        /// <inheritdoc />
        [ProducesResponseType(204)]
        [HttpGet("{ncFolderNr}/specialFunction")]
        public async Task<ActionResult> RunSpecialFunction(
            int ncFolderNr,
            [FromServices] ICncService cncService,
            [FromServices] ICncPermissionService cncPermissionService,
            CancellationToken cancellationToken = default)
        {
            // The checks are written out step by step so that an error from the permission service
            // and a plain refusal give different responses.
            var access = await cncPermissionService.CanAccessNCFolderAsync(HttpContext.UserInfo().workstation, ncFolderNr, cancellationToken);
            if (access.IsError) return HandleErrors(access.Errors);
            if (!access.Value) return HandleError(Error.Validation(description: "No permission to run the special function of the NCFolder"));
            var result = await cncService.RunSpecialFunctionAsync(ncFolderNr, cancellationToken);
            if (result.IsError) return HandleErrors(result.Errors);
            // Response buffering is turned off before the file is returned, when the server offers
            // that feature. If the feature is absent, the null-conditional call skips it.
            HttpContext.Features.Get<IHttpResponseBodyFeature>()?.DisableBuffering();
            return File(result.Value.fileContent, result.Value.contentType, result.Value.fileName);
        }

        /// <inheritdoc />
        [ProducesResponseType(typeof(ODataResult), 200)]
        [ProducesResponseType(404)]
        [HttpGet("{ncFolderNr}/ncfile/{ncFileNr}/ncports")]
        public async Task<ActionResult> GetNCPorts(
            ODataQueryOptions<Ncport> options,
            int ncFolderNr,
            int ncFileNr,
            [FromServices] WTDataDbContext wtDataContext,
            CancellationToken cancellationToken = default)
        {
            // Both the folder and the file must exist, or NotFound is returned. From them only the
            // folder's NcmachineNr and the file's NcobjectTypeNr are used for the port filter.
            var ncFolder = await wtDataContext.Ncfolders.Where(x => x.Nr == ncFolderNr).FirstOrDefaultAsync(cancellationToken);
            if (ncFolder is null) return HandleError(Error.NotFound(description: "NCFolder does not exist"));
            var ncFile = await wtDataContext.NcobjectsFiles.Where(x => x.Nr == ncFileNr).FirstOrDefaultAsync(cancellationToken);
            if (ncFile is null) return HandleError(Error.NotFound(description: "NCFile does not exist"));

            // Ports are limited to the workstation whose Name equals the host machine running this
            // service, to the folder's machine and to the file's object type. The OData options
            // are then applied to that set. No permission check is made for this action.
            return Ok(options.Query(wtDataContext.Ncports.AsNoTracking().Where(x => x.Workstation.Name == Environment.MachineName && x.NcmachineNr == ncFolder.NcmachineNr && x.NcobjectTypeNr == ncFile.NcobjectTypeNr).AsQueryable<Ncport>()));
        }
    }
}
