/*
 * Serves tool data over HTTP: OData queries over Tool rows, a tool picture built by IToolService,
 * files named in the tool's link columns, and duplo operations passed to IProcessService. The file
 * endpoints read one link column, resolve it to a disk path and stream the file without buffering.
 * Resolution tries, in order, a ".\" prefix taken relative to a base folder, a fully qualified
 * path used as is, a rooted path normalised with GetFullPath, and otherwise a bare name joined to
 * the base folder. Service results of type ErrorOr go through HandleResult or HandleError from the
 * base controller.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using ErrorOr;
using LanriNor.Mobile.Service.API.Features;
using LanriNor.Mobile.Service.Application.Dtos.OData;
using LanriNor.Mobile.Service.Application.Dtos.Process;
using LanriNor.Mobile.Service.Application.Http;
using LanriNor.Mobile.Service.Application.Services;
using LanriNor.Mobile.Service.Infrastructure.Extensions;
using LanriNor.Mobile.Service.Infrastructure.Persistence;
using LanriNor.Mobile.Shared.Domain.Entities.Data;
using LanriNor.Mobile.Shared.Domain.Dtos.Process;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.OData.Query;
using Microsoft.EntityFrameworkCore;
using System.Linq;
using System.IO;
using Microsoft.Extensions.Options;
using LanriNor.Mobile.Shared;
using LanriNor.Mobile.Shared.Settings;
using LanriNor.Mobile.Shared.Domain.Models;
using Microsoft.AspNetCore.Http.Features;

namespace LanriNor.Mobile.Service.API.Controllers.V1.Components;

public sealed class ToolsController
	: ApiControllerBase
{
	[RightsAuthorize(WtRight.ToolRead)]
	[HttpGet]
	public ODataResult Get(ODataQueryOptions<Tool> options
		, [FromServices] WTDataDbContext wtDbContext)
	{
		var queryable = wtDbContext.Tools.AsNoTracking();

		return options.Query(queryable);
	}

	[RightsAuthorize(WtRight.ToolRead)]
	[HttpGet("{id}")]
	[EnableQuery(MaxExpansionDepth = 10)]
	public IActionResult GetById(int id
		, ODataQueryOptions<Tool> options
		, [FromServices] WTDataDbContext wtDbContext)
	{
		var queryable = wtDbContext.Tools.AsNoTracking()
			.Where(x => x.Nr == id);

		return options.QuerySingle(queryable);
	}

	[ResponseCache(NoStore = true)]
	[HttpGet("{id}/Image")]
	public async Task<IActionResult> GetImage(int id
	, [FromQuery] ToolImageRequest request
	, [FromServices] IToolService toolService
	, CancellationToken cancellationToken = default)
	{
		// The service gets the tool number plus the query-string options of the image request.
		ErrorOr<byte[]> result = await toolService.GetAssemblyPicAsync(id, request, cancellationToken);

		// Every error kind becomes a bare 500, whatever error the service reports.
		if (result.IsError)
		{
			return StatusCode(500);
		}

		// A successful result without bytes means the tool has no picture, so 404.
		if (result.Value == null)
		{
			return NotFound();
		}

		// The content type is always "image/jpg", whatever format the bytes are in.
		return File(result.Value, "image/jpg");
	}

	/// <summary>
	/// Get the image set as info link 1 of the tool
	/// </summary>
	/// <param name="id">Number of the tool</param>
	/// <param name="dbContext">db connection</param>
	[ResponseCache(NoStore = true)]
	[RightsAuthorize(WtRight.ToolRead)]
	[HttpGet("{id}/InfoLink1Image")]
	public async Task<IActionResult> GetInfoLink1Image(int id
		, [FromServices] WTDataDbContext dbContext)
	{
		// Only the link column is read; an unknown id and an empty link both end in the same 404
		// below.
		var link1 = await dbContext.Tools
			.Where(x => x.Nr == id)
			.Select(x => x.ToolInfoLink1)
			.FirstOrDefaultAsync();

		if (string.IsNullOrWhiteSpace(link1))
		{
			return NotFound();
		}

		// Lower-casing lets "A.JPG" match ".jpg" in the switch.
		var ext = Path.GetExtension(link1).ToLowerInvariant();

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

		// Extensions outside the list are answered with 404.
		if (contentType == null)
		{
			return NotFound();
		}

		string fullPath;

		// Case .\subdir\file.jpg
		if (link1.StartsWith(".\\"))
		{
			var basePath = UserFolders.FileServerDir;
			var relative = link1.Substring(2);
			fullPath = Path.Combine(basePath, relative);
		}
		// Case C:\neuer Ordner\file.jpg (absoluter Pfad)
		else if (Path.IsPathFullyQualified(link1))
		{
			fullPath = link1;
		}
		// Case /absolute/linux/path.jpg
		else if (Path.IsPathRooted(link1))
		{
			// GetFullPath resolves a rooted but incomplete path against the current drive and
			// collapses "." and ".." segments.
			fullPath = Path.GetFullPath(link1);
		}
		// Case filename.jpg without folder
		else
		{
			var basePath = UserFolders.FileServerDir;
			fullPath = Path.Combine(basePath, link1);
		}

		// Checking first turns a missing file into 404 instead of an exception when the result is
		// executed.
		if (!System.IO.File.Exists(fullPath))
		{
			return NotFound();
		}

		// Buffering is turned off so the file is streamed straight to the response; the
		// null-conditional skips this when the server gives no such feature.
		HttpContext.Features.Get<IHttpResponseBodyFeature>()?.DisableBuffering();

		// With range processing off, Range headers are ignored and the whole file is sent.
		return PhysicalFile(fullPath, contentType, enableRangeProcessing: false);
	}

	[ResponseCache(NoStore = true)]
	[RightsAuthorize(WtRight.ToolRead)]
	[HttpGet("{id}/Stl")]
	public async Task<IActionResult> GetSTL(int id
		, [FromServices] IOptions<UserFolders> userFolders
		, [FromServices] WTDataDbContext wtDbContext)
	{
		// STL files resolve against the Tool3DDir option; an unset folder is reported as NotFound
		// before any database read.
		var dir = userFolders.Value.Tool3DDir;
		if (string.IsNullOrEmpty(dir))
		{
			return HandleError(Error.NotFound("General.NotFound", "Tool 3D files directory is not configured"));
		}

		// The STL file name comes from ToolInfoLink2.
		var link2 = await wtDbContext.Tools
			.Where(x => x.Nr == id)
			.Select(x => x.ToolInfoLink2)
			.FirstOrDefaultAsync();

		if (string.IsNullOrWhiteSpace(link2))
		{
			return HandleError(Error.NotFound("General.NotFound", "No file set to this tool"));
		}

		string fullPath = string.Empty;

		// Case .\subdir\file.STL
		if (link2.StartsWith(".\\"))
		{
			var relative = link2.Substring(2);
			fullPath = Path.Combine(dir, relative);
		}
		// Case C:\neuer Ordner\file.STL (absoluter Pfad)
		else if (Path.IsPathFullyQualified(link2))
		{
			fullPath = link2;
		}
		// Case /absolute/linux/path.STL
		else if (Path.IsPathRooted(link2))
		{
			fullPath = Path.GetFullPath(link2);
		}
		// Case filename.STL without folder
		else
		{
			fullPath = Path.Combine(dir, link2);
		}

		// The error message includes the resolved path, so the caller sees where the lookup went.
		if (System.IO.File.Exists(fullPath))
		{
			HttpContext.Features.Get<IHttpResponseBodyFeature>()?.DisableBuffering();
			
			// The STL file is sent with the vnd.ms-pki.stl media type.
			return PhysicalFile(fullPath, "application/vnd.ms-pki.stl", enableRangeProcessing: false);
		}
		else
		{
			return HandleError(Error.NotFound("General.NotFound", "File not found: " + fullPath));
		}
	}

	[ResponseCache(NoStore = true)]
	[RightsAuthorize(WtRight.ToolRead)]
	[HttpGet("{id}/Step")]
	public async Task<IActionResult> GetStep(int id
		, [FromServices] IOptions<UserFolders> userFolders
		, [FromServices] WTDataDbContext wtDbContext)
	{
		// Same resolution as GetSTL, but the STEP file name comes from ToolInfoLink3 and the base
		// folder is still Tool3DDir.
		var dir = userFolders.Value.Tool3DDir;
		if (string.IsNullOrEmpty(dir))
		{
			return HandleError(Error.NotFound("General.NotFound", "Tool 3D files directory is not configured"));
		}

		var link3 = await wtDbContext.Tools
			.Where(x => x.Nr == id)
			.Select(x => x.ToolInfoLink3)
			.FirstOrDefaultAsync();

		if (string.IsNullOrWhiteSpace(link3))
		{
			return HandleError(Error.NotFound("General.NotFound", "No STEP file set to this tool"));
		}

		string fullPath;
		// Case .\subdir\file.step
		if (link3.StartsWith(".\\"))
		{
			var relative = link3.Substring(2);
			fullPath = Path.Combine(dir, relative);
		}
		// Case C:\neuer Ordner\file.step (absoluter Pfad)
		else if (Path.IsPathFullyQualified(link3))
		{
			fullPath = link3;
		}
		// Case /absolute/linux/path.step
		else if (Path.IsPathRooted(link3))
		{
			fullPath = Path.GetFullPath(link3);
		}
		// Case filename.step without folder
		else
		{
			fullPath = Path.Combine(dir, link3);
		}

		if (System.IO.File.Exists(fullPath))
		{
			HttpContext.Features.Get<IHttpResponseBodyFeature>()?.DisableBuffering();

			// STEP files go out as generic binary.
			return PhysicalFile(fullPath, "application/octet-stream"
				, enableRangeProcessing: false);
		}
		else
		{
			return HandleError(Error.NotFound("General.NotFound", "File not found: " + fullPath));
		}
	}

	[ResponseCache(NoStore = true)]
	[RightsAuthorize(WtRight.ToolRead)]
	[HttpGet("{id}/Pdf")]
	public async Task<IActionResult> GetPdf(int id
		, [FromServices] IOptions<UserFolders> userFolders
		, [FromServices] WTDataDbContext wtDbContext)
	{
		// PDF documents resolve against the Catalogs folder.
		var dir = userFolders.Value.Catalogs;
		if (string.IsNullOrEmpty(dir))
		{
			return HandleError(Error.NotFound("General.NotFound", "Tool documents directory is not configured"));
		}

		var linkInfo = await wtDbContext.Tools
			.Where(x => x.Nr == id)
			.Select(x => x.ToolInfoLink)
			.FirstOrDefaultAsync();

		if (string.IsNullOrWhiteSpace(linkInfo))
		{
			return HandleError(Error.NotFound("General.NotFound", "No file set to this tool"));
		}

		// Unlike the other file endpoints there is no ".\" branch; such a link reaches the last
		// case and is joined to the Catalogs folder as written.
		string fullPath = string.Empty;
		// Case C:\neuer Ordner\file.pdf x:/file.pdf (absoluter Pfad)
		if (Path.IsPathFullyQualified(linkInfo))
		{
			fullPath = linkInfo;
		}
		// Case rooted path: /pdf/file.pdf
		else if (Path.IsPathRooted(linkInfo))
		{
			fullPath = Path.GetFullPath(linkInfo);
		}
		// Case filename.pdf without folder
		else
		{
			fullPath = Path.Combine(dir, linkInfo);
		}

		if (System.IO.File.Exists(fullPath))
		{
			HttpContext.Features.Get<IHttpResponseBodyFeature>()?.DisableBuffering();
		
			return PhysicalFile(fullPath, "application/pdf", enableRangeProcessing: false);
		}
		else
		{
			return HandleError(Error.NotFound("General.NotFound", "File not found: " + fullPath));
		}
	}

	#region Duplo

	[RightsAuthorize(WtRight.ToolsView)]
	[HttpGet("Locations/Places/Duplos")]
	public async Task<ActionResult<ODataResult>> GetLocationPlaceDuplos(ODataQueryOptions<LocationPlaceDuplo> options
		, [FromQuery] LocationPlaceDuploRequest request
		, [FromServices] IProcessService service)
	{
		// The OData options go to the service along with the filter request, so paging and
		// filtering happen there.
		var result = await service.GetLocationPlaceDuplosAsync(options, request);
		
		return HandleResult(result);
	}

	[RightsAuthorize(WtRight.ToolsView)]
	[HttpGet("Duplos")]
	public async Task<ActionResult<ODataResult>> GetToolDuplos(ODataQueryOptions<ToolDuplo> options
		, [FromQuery] ToolDuploRequest request
		, [FromServices] IProcessService service)
	{
		// The request is unpacked into ToolDuploDto in the order JobStatus, JobIds, LocationId.
		var result = await service.GetToolDuplosAsync(options, new ToolDuploDto(request.JobStatus, request.JobIds, request.LocationId));
	
		return HandleResult(result);
	}

	[RightsAuthorize(WtRight.ToolsView)]
	[HttpGet("Duplos/{id}")]
	[EnableQuery]
	[ProducesResponseType(typeof(ToolDuplo), StatusCodes.Status200OK)]
	public IActionResult GetToolDuplo(int id
		, ODataQueryOptions<ToolDuplo> options
		, [FromServices] IProcessService service)
	{
		// The service result is handed to QuerySingle, so $select and $expand from the options
		// apply to the single duplo.
		var tDuplo = service.GetToolDuplo(id);

		return options.QuerySingle(tDuplo);
	}

	[RightsAuthorize(WtRight.ToolsView)]
	[HttpPost("Duplos/Validate")]
	[EnableQuery]
	public async Task<IActionResult> IsToolDuploTextIdUnique([FromBody] ToolDuploValidationRequest request
		, [FromServices] IProcessService service
		, CancellationToken cancellationToken = default)
	{
		// Checks whether the duplo text id in the body is already taken and returns the service's
		// answer through HandleResult.
		var result = await service.IsToolDuploTextIdUniqueAsync(request, cancellationToken);

		return HandleResult(result);
	}

	[RightsAuthorize(WtRight.ToolsEdit)]
	[HttpPost("Duplos")]
	public async Task<IActionResult> CreateToolDuplo([FromServices] IProcessService service
		, [FromBody] CreateOrUpdateToolDuploRequest request
		, CancellationToken cancellationToken = default)
	{
		// The caller's identity name is passed as the acting user; the null-forgiving operator
		// relies on RightsAuthorize having admitted an authenticated user.
		var result = await service.CreateToolDuploAsync(request.ToDto(), HttpContext.User.Identity!.Name, cancellationToken);

		return HandleResult(result);
	}

	[RightsAuthorize(WtRight.ToolsEdit)]
	[HttpPut("Duplos/{id}")]
	public async Task<IActionResult> UpdateToolDuplo([FromServices] IProcessService service
		, int id
		, [FromBody] CreateOrUpdateToolDuploRequest request
		, CancellationToken cancellationToken = default)
	{
		// The route id overwrites any Id sent in the body, so the URL alone decides which duplo is
		// updated.
		request.Id = id;

		var result = await service.UpdateToolDuploAsync(request.ToDto(), HttpContext.User.Identity!.Name, cancellationToken);

		return HandleResult(result);
	}

	[RightsAuthorize(WtRight.ToolsEdit)]
	[HttpDelete("Duplos/{id}")]
	public async Task<IActionResult> DeleteToolDuplo([FromServices] IProcessService service
		, int id
		, CancellationToken cancellationToken = default)
	{
		// Deletion also passes the acting user name to the service.
		var result = await service.DeleteToolDuploAsync(id, HttpContext.User.Identity!.Name, cancellationToken);

		return HandleResult(result);
	}

	#endregion Duplo

	#region Warehouse

	[RightsAuthorize(WtRight.ToolsEdit)]
	[HttpPut("Duplos/Transformation")]
	public async Task<IActionResult> TransferDuplo([FromServices] IProcessService service
		, [FromBody] ToolDuploTransferRequest request
		, CancellationToken cancellationToken = default)
	{
		// The transfer DTO takes the user name first, then place, location and duplo ids from the
		// body.
		var result = await service.TransferDuploAsync(new ToolDuploTransferDto(HttpContext.User.Identity!.Name
			, request.PlaceId
			, request.LocationId
			, request.DuploId)
			, cancellationToken);

		return HandleResult(result);
	}

	#endregion Warehouse
}
