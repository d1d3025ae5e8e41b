using ErrorOr;

using Microsoft.AspNetCore.Http.Features;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Options;

using LanriNor.Mobile.Service.API.Features;
using LanriNor.Mobile.Service.Application.Dtos.OData;
using LanriNor.Mobile.Service.Application.Services;
using LanriNor.Mobile.Service.Infrastructure.Persistence;
using LanriNor.Mobile.Shared.Domain.Dtos.ToolList;
using LanriNor.Mobile.Shared.Domain.Entities.Data;
using LanriNor.Mobile.Shared.Settings;

namespace LanriNor.Mobile.Service.API.Controllers.V1.Components
{
    /// <summary>
    /// Controller for tool lists
    /// </summary>
    public sealed class ToolListsController : ApiControllerBase
    {
        /// <summary>
        /// OData get tool lists
        /// </summary>
        /// <param name="options"></param>
        /// <param name="wtDbContext">The app database context.</param>
        /// <returns>OData result of the selected query.</returns>
        /// <response code="200">Returns a list of tool lists.</response>
        /// <response code="500">Internal Server Error</response>
        [HttpGet]
        [RightsAuthorize(Shared.Domain.Models.WtRight.Mobile_ToolLists_Read)]
        public ODataResult Get(Microsoft.AspNetCore.OData.Query.ODataQueryOptions<ToolLists> options, [FromServices] WTDataDbContext wtDbContext)
        {
            var query = wtDbContext.ToolLists1.AsNoTracking().OrderByDescending(m => m.Nr);
            return options.Query(query);
        }

        /// <summary>
        /// Gets a tool list InfoLink image file content.
        /// </summary>
        /// <param name="id">The tool list number.</param>
        /// <param name="dbContext">The data database context.</param>
        /// <returns>File from physical location</returns>
        [HttpGet("{id}/InfoLinkImage")]
        [ResponseCache(NoStore = true)]
        [RightsAuthorize(Shared.Domain.Models.WtRight.Mobile_ToolLists_Read)]
        public async Task<IActionResult> GetInfoLinkImage(int id, [FromServices] WTDataDbContext dbContext)
        {
            var path = await dbContext.ToolLists1
                .Where(x => x.Nr == id)
                .Select(x => x.InfoLink)
                .FirstOrDefaultAsync();

            if (string.IsNullOrWhiteSpace(path))
            {
                return NotFound();
            }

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

            if (contentType is null)
            {
                return NotFound();
            }

            string filePath;
            if (path.StartsWith(".\\"))
            {
                filePath = Path.Combine(Shared.Settings.UserFolders.FileServerDir, path[2..]);
            }
            else if (Path.IsPathFullyQualified(path))
            {
                filePath = path;
            }
            else if (Path.IsPathRooted(path))
            {
                filePath = Path.GetFullPath(path);
            }
            else
            {
                filePath = Path.Combine(Shared.Settings.UserFolders.FileServerDir, path);
            }

            if (!System.IO.File.Exists(filePath))
            {
                return NotFound();
            }

            HttpContext.Features.Get<IHttpResponseBodyFeature>()?.DisableBuffering();

            return PhysicalFile(filePath, contentType, enableRangeProcessing: false);
        }

        /// <summary>
        /// Gets tool list PDF file content
        /// </summary>
        /// <param name="id">The tool list number.</param>
        /// <param name="userFolders">The user folders.</param>
        /// <param name="wtDbContext">The app database context.</param>
        /// <returns>File from physical location</returns>
        [HttpGet("{id}/Pdf")]
        [ResponseCache(NoStore = true)]
        [RightsAuthorize(Shared.Domain.Models.WtRight.Mobile_ToolListHeaders_Read)]
        public async Task<IActionResult> GetPdf(int id, [FromServices] IOptions<UserFolders> userFolders, [FromServices] WTDataDbContext wtDbContext)
        {
            string dir = userFolders.Value.Catalogs;

            if (string.IsNullOrEmpty(dir))
            {
                return HandleError(Error.NotFound(description: $"Tool list documents directory is not configured"));
            }

            var toolPath = await wtDbContext.ToolLists1
                .Where(x => x.Nr == id)
                .Select(x => x.InfoLink)
                .FirstOrDefaultAsync();

            if (string.IsNullOrWhiteSpace(toolPath))
            {
                return HandleError(Error.NotFound(description: $"No file set to this tool"));
            }

            if (!string.Equals(Path.GetExtension(toolPath), ".pdf", StringComparison.OrdinalIgnoreCase))
            {
                return HandleError(Error.NotFound(description: $"No PDF file set to this tool"));
            }

            string fileName = string.Empty;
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

                return PhysicalFile(fileName, "application/pdf", enableRangeProcessing: false);
            }

            return HandleError(Error.NotFound(description: $"File not found: {fileName}"));
        }

        /// <summary>
        /// Create tool list 
        /// </summary>
        /// <param name="request">The tool. list info</param>
        /// <param name="toolListService">The tool list service.</param>
        /// <param name="cancellationToken">The request cancellation token.</param>
        /// <response code="204">Returns 204 when the request succeeds.</response>
        /// <returns></returns>
        /// <response code="500">Internal Server Error</response>
        [HttpPost]
        [ProducesResponseType(StatusCodes.Status204NoContent)]
        [RightsAuthorize(Shared.Domain.Models.WtRight.Mobile_ToolListHeaders_Write)]
        public async Task<IActionResult> Create([FromBody] CreateToolListDto request,
            [FromServices] IToolListService toolListService,
            CancellationToken cancellationToken = default)
        {
            ErrorOr<Created> result = await toolListService.CreateToolListAsync(request, cancellationToken);
            return HandleResult(result);
        }

        /// <summary>
        /// Add tool to tool list 
        /// </summary>
        /// <param name="request">The tool list and tool info</param>
        /// <param name="toolListService">The tool list service.</param>
        /// <param name="cancellationToken">The request cancellation token.</param>
        /// <response code="204">Returns 204 when the request succeeds.</response>
        /// <returns></returns>
        /// <response code="500">Internal Server Error</response>
        [HttpPost("addTool")]
        [ProducesResponseType(StatusCodes.Status204NoContent)]
        [RightsAuthorize(Shared.Domain.Models.WtRight.Mobile_ToolListHeaders_Write)]
        public async Task<IActionResult> AddTool([FromBody] AddToolToListDto request,
            [FromServices] IToolListService toolListService,
            CancellationToken cancellationToken = default)
        {
            ErrorOr<Created> result = await toolListService.AddToolToListAsync(request, cancellationToken);
            return HandleResult(result);
        }

        /// <summary>
        /// Add component to tool list 
        /// </summary>
        /// <param name="request">The tool list and component info</param>
        /// <param name="toolListService">The tool list service.</param>
        /// <param name="cancellationToken">The request cancellation token.</param>
        /// <response code="204">Returns 204 when the request succeeds.</response>
        /// <returns></returns>
        /// <response code="500">Internal Server Error</response>
        [HttpPost("addComponent")]
        [ProducesResponseType(StatusCodes.Status204NoContent)]
        [RightsAuthorize(Shared.Domain.Models.WtRight.Mobile_ToolListHeaders_Write)]
        public async Task<IActionResult> AddComponent([FromBody] AddComponentToListDto request,
            [FromServices] IToolListService toolListService,
            CancellationToken cancellationToken = default)
        {
            ErrorOr<Created> result = await toolListService.AddComponentToListAsync(request, cancellationToken);
            return HandleResult(result);
        }

        /// <summary>
        /// Update tool list item
        /// </summary>
        /// <param name="request">The tool list item</param>
        /// <param name="toolListService">The tool list service.</param>
        /// <param name="cancellationToken">The request cancellation token.</param>
        /// <response code="204">Returns 204 when the request succeeds.</response>
        /// <returns></returns>
        /// <response code="500">Internal Server Error</response>
        [HttpPut("item")]
        [ProducesResponseType(StatusCodes.Status204NoContent)]
        [RightsAuthorize(Shared.Domain.Models.WtRight.Mobile_ToolListHeaders_Write)]
        public async Task<IActionResult> UpdateItem([FromBody] UpdateToolListItemDto request,
            [FromServices] IToolListService toolListService,
            CancellationToken cancellationToken = default)
        {
            ErrorOr<Updated> result = await toolListService.UpdateToolListItemAsync(request, cancellationToken);
            return HandleResult(result);
        }
    }
}
