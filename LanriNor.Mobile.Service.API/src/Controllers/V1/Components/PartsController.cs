/*
 * Serves part data and part files over HTTP, gated by RightsAuthorize checks on the part-list read
 * right except for the main image endpoint. The list and single-part endpoints apply the client's
 * OData options to an untracked Parts query. The image and mask endpoints hand work to
 * IToolService and map its ErrorOr result to 500, 404 or file bytes. The InfoLink1 image, STL,
 * STEP and PDF endpoints each read one path column from the part row and resolve it against a base
 * folder. They check that the file exists, then stream it from disk unbuffered and without range
 * support.
 */
using ErrorOr;
using Microsoft.AspNetCore.Http.Features;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.OData.Query;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Options;

using LanriNor.Mobile.Service.API.Features;
using LanriNor.Mobile.Service.Application.Dtos.OData;
using LanriNor.Mobile.Service.Application.Services;
using LanriNor.Mobile.Service.Infrastructure.Persistence;
using LanriNor.Mobile.Shared.Settings;

namespace LanriNor.Mobile.Service.API.Controllers.V1.Components
{
    /// <summary>
    /// Provides access to part images and related part assets.
    /// </summary>
    public sealed class PartsController : ApiControllerBase
    {
        /// <summary>
        /// Gets part list.
        /// </summary>
        /// <param name="options">OData query options.</param>
        /// <param name="dbContext">The data database context.</param>
        /// <returns>OData result containing parts.</returns>
        [HttpGet]
        [RightsAuthorize(Shared.Domain.Models.WtRight.Mobile_ToolPartList_Read)]
        public ODataResult Get(ODataQueryOptions<Shared.Domain.Entities.Data.Part> options, [FromServices] WTDataDbContext dbContext)
        {
            // AsNoTracking keeps the read-only query free of change tracking, and options.Query
            // applies the client's filter, select and paging to it before it runs.
            return options.Query(dbContext.Parts.AsNoTracking());
        }

        /// <summary>
        /// Gets part by id.
        /// </summary>
        /// <param name="id">The part id.</param>
        /// <param name="options">OData query options.</param>
        /// <param name="dbContext">The data database context.</param>
        /// <returns>The part value, or not found.</returns>
        [HttpGet("{id}")]
        [RightsAuthorize(Shared.Domain.Models.WtRight.Mobile_ToolPartList_Read)]
        [EnableQuery]
        public IActionResult GetById(int id, ODataQueryOptions<Shared.Domain.Entities.Data.Part> options, [FromServices] WTDataDbContext dbContext)
        {
            // Matches on Nr, while every file endpoint below looks the part up by Id, so the same
            // route id selects by different columns here and there.
            return options.QuerySingle(dbContext.Parts.AsNoTracking().Where(x => x.Nr == id));
        }

        /// <summary>
        /// Gets part image.
        /// </summary>
        /// <param name="id">The part id.</param>
        /// <param name="request">The tool image request.</param>
        /// <param name="toolService">The tool service.</param>
        /// <param name="cancellationToken">The request cancellation token.</param>
        /// <returns>Tool image file, NotFound or InternalServerError code.</returns>
        [HttpGet("{id}/Image")]
        [ResponseCache(NoStore = true)]
        public async Task<IActionResult> GetImage(
            int id,
            [FromQuery] LanriNor.Mobile.Service.Application.Http.ToolImageRequest request,
            [FromServices] IToolService toolService,
            CancellationToken cancellationToken = default)
        {
            // Reads the bytes for the part's picture, with request supplying the client's image
            // options; on failure the service reports an error rather than throwing.
            ErrorOr<byte[]> imageResult = await toolService.GetPartPicAsync(id, request, cancellationToken);
            var image = imageResult;

            // Any error from the service becomes a bare 500, and its details are not returned to
            // the client.
            if (image.IsError)
            {
                return StatusCode(StatusCodes.Status500InternalServerError);
            }

            // A successful result with no bytes means the part has no picture, which is reported
            // as 404.
            if (image.Value is null)
            {
                return NotFound();
            }

            // The bytes are sent with the fixed content type "image/jpg", whatever format they are
            // in.
            return File(image.Value, "image/jpg");
        }

        /// <summary>
        /// Gets part InfoLink1 image file content (jpg, png, bmp, gif, tif, tiff, webp).
        /// </summary>
        /// <param name="id">The part Id.</param>
        /// <param name="dbContext">The data database context.</param>
        /// <returns>File from physical location.</returns>
        [HttpGet("{id}/InfoLink1Image")]
        [ResponseCache(NoStore = true)]
        [RightsAuthorize(Shared.Domain.Models.WtRight.Mobile_ToolPartList_Read)]
        public async Task<IActionResult> GetInfoLink1Image(int id, [FromServices] WTDataDbContext dbContext)
        {
            // Projects only InfoLink1, so the whole part row is not loaded; a missing part gives
            // null, which the next check turns into 404.
            var path = await dbContext.Parts
                .Where(x => x.Id == id)
                .Select(x => x.InfoLink1)
                .FirstOrDefaultAsync();

            // Null, empty and whitespace-only paths all count as "no image set".
            if (string.IsNullOrWhiteSpace(path))
            {
                return NotFound();
            }

            // Lower-casing lets ".PNG" or ".Jpg" match the table; a path with no extension yields
            // an empty string and therefore a null content type.
            var ext = Path.GetExtension(path).ToLowerInvariant();
            var contentType = ext switch
            {
                ".jpg" or ".jpeg" => "image/jpeg",
                ".png" => "image/png",
                ".bmp" => "image/bmp",
                ".gif" => "image/gif",
                ".tif" or ".tiff" => "image/tiff",
                ".webp" => "image/webp",
                _ => null
            };

            // Only the listed image extensions are served; for example, a stored "sheet.pdf" gives
            // 404 here even if the file exists.
            if (contentType is null)
            {
                return NotFound();
            }

            string filePath;
            // A ".\" prefix marks a path relative to the static FileServerDir, so ".\img\a.png"
            // becomes FileServerDir combined with "img\a.png".
            if (path.StartsWith(".\\"))
            {
                filePath = Path.Combine(Shared.Settings.UserFolders.FileServerDir, path[2..]);
            }
            else if (Path.IsPathFullyQualified(path))
            {
                // A fully qualified path such as a drive path or UNC share is used exactly as
                // stored.
                filePath = path;
            }
            else if (Path.IsPathRooted(path))
            {
                // A rooted but not fully qualified path, for example "\img\a.png" on Windows, is
                // expanded by GetFullPath against the process's current drive.
                filePath = Path.GetFullPath(path);
            }
            else
            {
                // Any other relative path is joined to FileServerDir, the same result the ".\"
                // branch gives without the prefix.
                filePath = Path.Combine(Shared.Settings.UserFolders.FileServerDir, path);
            }

            if (!System.IO.File.Exists(filePath))
            {
                return NotFound();
            }

            // Turning off response buffering lets the file go straight to the client; the
            // null-conditional covers servers that do not expose this feature.
            HttpContext.Features.Get<IHttpResponseBodyFeature>()?.DisableBuffering();

            // With range processing off, Range headers are ignored and the whole file is always
            // sent.
            return PhysicalFile(filePath, contentType, enableRangeProcessing: false);
        }

        /// <summary>
        /// Gets part mask-sub picture SVG content.
        /// </summary>
        /// <param name="id">The part Id.</param>
        /// <param name="toolService">The tool service.</param>
        /// <param name="cancellationToken">The request cancellation token.</param>
        /// <returns>SVG file content.</returns>
        [HttpGet("{id}/MaskSubPic")]
        [ResponseCache(NoStore = true)]
        [RightsAuthorize(Shared.Domain.Models.WtRight.Mobile_ToolPartList_Read)]
        public async Task<IActionResult> GetMaskSubPic(
            int id,
            [FromServices] IToolService toolService,
            CancellationToken cancellationToken = default)
        {
            // Same contract as GetImage: IsError maps to 500, null bytes to 404, otherwise the
            // bytes are returned.
            ErrorOr<byte[]> svgResult = await toolService.GetPartMaskSubPicAsync(id, cancellationToken);

            if (svgResult.IsError)
            {
                return StatusCode(StatusCodes.Status500InternalServerError);
            }

            if (svgResult.Value is null)
            {
                return NotFound();
            }

            // The bytes are labelled as SVG without checking their content.
            return File(svgResult.Value, "image/svg+xml");
        }

        /// <summary>
        /// Gets part STL file content
        /// </summary>
        /// <param name="id">The part Id.</param>
        /// <param name="userFolders">The user folders.</param>
        /// <param name="dbContext">The data database context.</param>
        /// <returns>File from physical location</returns>
        [HttpGet("{id}/Stl")]
        [ResponseCache(NoStore = true)]
        [RightsAuthorize(Shared.Domain.Models.WtRight.Mobile_ToolPartList_Read)]
        public async Task<IActionResult> GetSTL(int id, [FromServices] IOptions<UserFolders> userFolders, [FromServices] WTDataDbContext dbContext)
        {
            // The STL and STEP endpoints take their base folder from the injected UserFolders
            // options, not from the static FileServerDir used for images.
            string dir = userFolders.Value.Part3DDir;

            if (string.IsNullOrEmpty(dir))
            {
                // An unconfigured folder is passed to HandleError as a NotFound error with a
                // message, not as a bare NotFound().
                return HandleError(Error.NotFound(description: $"Components 3D files directory is not configured"));
            }

            // InfoLink2 holds the STL path for the part; a missing part and an empty column both
            // end in the "No file set" error.
            var stlPath = await dbContext.Parts
                .Where(x => x.Id == id)
                .Select(x => x.InfoLink2)
                .FirstOrDefaultAsync();

            if (string.IsNullOrWhiteSpace(stlPath))
            {
                return HandleError(Error.NotFound(description: $"No file set to this part"));
            }

            // Resolves the stored path in the same four-way order as the image endpoint, with
            // Part3DDir as the base; "models\a.stl" becomes Part3DDir combined with
            // "models\a.stl".
            string fileName = string.Empty;
            if (stlPath.StartsWith(".\\"))
            {
                var p = stlPath.Substring(2);
                fileName = Path.Combine(dir, p);
            }
            else if (Path.IsPathFullyQualified(stlPath))
            {
                fileName = stlPath;
            }
            else if (Path.IsPathRooted(stlPath))
            {
                fileName = Path.GetFullPath(stlPath);
            }
            else
            {
                fileName = Path.Combine(dir, stlPath);
            }

            if (System.IO.File.Exists(fileName))
            {
                HttpContext.Features.Get<IHttpResponseBodyFeature>()?.DisableBuffering();

                // No extension check is made here, so whatever file InfoLink2 names is sent with
                // the STL content type.
                return PhysicalFile(fileName, "application/vnd.ms-pki.stl", enableRangeProcessing: false);
            }

            // The error description carries the resolved path, so it shows where the lookup went.
            return HandleError(Error.NotFound(description: $"File not found: {fileName}"));
        }

        /// <summary>
        /// Gets part STEP file content
        /// </summary>
        /// <param name="id">The part Id.</param>
        /// <param name="userFolders">The user folders.</param>
        /// <param name="dbContext">The data database context.</param>
        /// <returns>File from physical location</returns>
        [HttpGet("{id}/Step")]
        [ResponseCache(NoStore = true)]
        [RightsAuthorize(Shared.Domain.Models.WtRight.Mobile_ToolPartList_Read)]
        public async Task<IActionResult> GetStep(int id, [FromServices] IOptions<UserFolders> userFolders, [FromServices] WTDataDbContext dbContext)
        {
            // Shares Part3DDir with the STL endpoint, so both 3D formats must sit under the same
            // base folder.
            string dir = userFolders.Value.Part3DDir;

            if (string.IsNullOrEmpty(dir))
            {
                return HandleError(Error.NotFound(description: $"Components 3D files directory is not configured"));
            }

            // InfoLink3 holds the STEP path and is resolved exactly as InfoLink2 is for STL.
            var stepPath = await dbContext.Parts
                .Where(x => x.Id == id)
                .Select(x => x.InfoLink3)
                .FirstOrDefaultAsync();

            if (string.IsNullOrWhiteSpace(stepPath))
            {
                return HandleError(Error.NotFound(description: $"No STEP file set to this part"));
            }

            string fileName;
            if (stepPath.StartsWith(".\\"))
            {
                var p = stepPath.Substring(2);
                fileName = Path.Combine(dir, p);
            }
            else if (Path.IsPathFullyQualified(stepPath))
            {
                fileName = stepPath;
            }
            else if (Path.IsPathRooted(stepPath))
            {
                fileName = Path.GetFullPath(stepPath);
            }
            else
            {
                fileName = Path.Combine(dir, stepPath);
            }

            if (System.IO.File.Exists(fileName))
            {
                HttpContext.Features.Get<IHttpResponseBodyFeature>()?.DisableBuffering();

                // STEP files are sent as generic binary content.
                return PhysicalFile(fileName, "application/octet-stream", enableRangeProcessing: false);
            }

            return HandleError(Error.NotFound(description: $"File not found: {fileName}"));
        }

        /// <summary>
        /// Gets part PDF file content
        /// </summary>
        /// <param name="id">The part Id.</param>
        /// <param name="userFolders">The user folders.</param>
        /// <param name="dbContext">The data database context.</param>
        /// <returns>File from physical location</returns>
        [HttpGet("{id}/Pdf")]
        [ResponseCache(NoStore = true)]
        [RightsAuthorize(Shared.Domain.Models.WtRight.Mobile_ToolPartList_Read)]
        public async Task<IActionResult> GetPdf(int id, [FromServices] IOptions<UserFolders> userFolders, [FromServices] WTDataDbContext dbContext)
        {
            // PDFs are resolved against the Catalogs folder and read from InfoLink, not from a
            // numbered InfoLink column.
            string dir = userFolders.Value.Catalogs;

            if (string.IsNullOrEmpty(dir))
            {
                return HandleError(Error.NotFound(description: $"Components documents directory is not configured"));
            }

            var toolPath = await dbContext.Parts
                .Where(x => x.Id == id)
                .Select(x => x.InfoLink)
                .FirstOrDefaultAsync();

            if (string.IsNullOrWhiteSpace(toolPath))
            {
                return HandleError(Error.NotFound(description: $"No file set to this part"));
            }

            string fileName = string.Empty;
            // This endpoint has no ".\" branch, so such a value reaches the last branch and is
            // combined with Catalogs with the ".\" segment kept.
            if (Path.IsPathFullyQualified(toolPath))
            {
                fileName = toolPath;
            }
            else if (Path.IsPathRooted(toolPath))
            {
                fileName = Path.GetFullPath(toolPath);
            }
            else
            {
                fileName = Path.Combine(dir, toolPath);
            }

            if (System.IO.File.Exists(fileName))
            {
                HttpContext.Features.Get<IHttpResponseBodyFeature>()?.DisableBuffering();

                // As with the 3D files, the extension is not checked, and the file at the resolved
                // path is sent labelled as PDF.
                return PhysicalFile(fileName, "application/pdf", enableRangeProcessing: false);
            }

            return HandleError(Error.NotFound(description: $"File not found: {fileName}"));
        }

    }
}
