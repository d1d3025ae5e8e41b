/*
 * Serves create, read, update and delete endpoints for CustomData records, plus a PDF download.
 * Listing, create, update and delete go through ICustomDataService, and their results are mapped
 * by HandleResult. The single-record read and the download query WTDataDbContext directly, through
 * services injected per action. The download chains ErrorOr steps: it finds the record by Nr,
 * looks up the "FileServerPath" data path, then joins the two into a file path and streams the
 * file. Any error along that chain goes to HandleErrors.
 */
using ErrorOr;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.OData.Query;
using Microsoft.EntityFrameworkCore;
using LanriNor.Mobile.Service.Application.Dtos.OData;
using LanriNor.Mobile.Service.Application.Repositories;
using LanriNor.Mobile.Service.Application.Services;
using LanriNor.Mobile.Service.Infrastructure.Extensions;
using LanriNor.Mobile.Service.Infrastructure.Persistence;
using LanriNor.Mobile.Shared.Domain.Dtos.CustomDataObjects;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.API.Controllers.V1;

public sealed class CustomDataController : ApiControllerBase
{
    readonly ICustomDataService _customDataService;

    public CustomDataController(ICustomDataService customDataService)
    {
        _customDataService = customDataService;
    }

    /// <summary>
    /// GetODataResult (OData)
    /// </summary>
    [ProducesResponseType(typeof(CustomData), StatusCodes.Status200OK)]
    [HttpGet]
    public async Task<ActionResult<ODataResult>> Get(ODataQueryOptions<CustomData> options, CancellationToken cancellationToken = default)
    {
        var result = await _customDataService.GetAsync(options, cancellationToken);

        return HandleResult(result);
    }

    /// <summary>
    /// GetById
    /// </summary>
    [ProducesResponseType(typeof(CustomData), StatusCodes.Status200OK)]
    [ProducesResponseType(StatusCodes.Status404NotFound)]
    [HttpGet("{id}")]
    [EnableQuery]
    public ActionResult<CustomData> GetById(int id, ODataQueryOptions<CustomData> options, [FromServices] WTDataDbContext dbContext)
    {
        // Reads without change tracking, filters on Nr, then hands the query and the OData options
        // to QuerySingle.
        return options.QuerySingle(dbContext.CustomData.AsNoTracking().Where(x => x.Nr == id));
    }

    /// <summary>
    /// Create a new CustomData
    /// </summary>
    /// <param name="request"></param>
    [ProducesResponseType(StatusCodes.Status204NoContent)]
    [HttpPost]
    public async Task<IActionResult> Create([FromBody] CustomDataDto request, CancellationToken cancellationToken = default)
    {
        var result = await _customDataService.CreateAsync(request, cancellationToken);

        return HandleResult(result);
    }

    /// <summary>
    /// Update a CustomData
    /// </summary>
    /// <param name="id"></param>
    /// <param name="request"></param>
    [ProducesResponseType(StatusCodes.Status204NoContent)]
    [ProducesResponseType(StatusCodes.Status404NotFound)]
    [HttpPut("{id}")]
    public async Task<ActionResult> Update(int id, [FromBody] CustomDataDto request, CancellationToken cancellationToken = default)
    {
        var result = await _customDataService.UpdateAsync(id, request, cancellationToken);

        return HandleResult(result);
    }

    /// <summary>
    /// Deletes a CustomData
    /// </summary>
    [ProducesResponseType(StatusCodes.Status204NoContent)]
    [ProducesResponseType(StatusCodes.Status404NotFound)]
    [HttpDelete("{id}")]
    public async Task<ActionResult> Delete(int id, CancellationToken cancellationToken = default)
    {
        var result = await _customDataService.DeleteAsync(id, cancellationToken);

        return HandleResult(result);
    }

    /// <summary>
    /// Download PDF file
    /// </summary>
    /// <param name="id">id of the custom data</param>
    [ProducesResponseType(StatusCodes.Status500InternalServerError)]
    [HttpGet("{id}/Pdf")]
    public async Task<ActionResult> DownloadPdfFile(int id, [FromQuery] bool? isForDownload, [FromServices] IDataPathRepository dataPathRepository, [FromServices] WTDataDbContext db, CancellationToken cancellationToken = default)
    {
        // Each ErrorOr step runs only if the one before it succeeded, so an error from
        // FirstOrErrorAsync skips the data-path lookup. The record travels in a tuple with the
        // data path so the last step has both.
        var result = await db.CustomData.AsNoTracking()
            .FirstOrErrorAsync(x => x.Nr == id, cancellationToken)
            .ThenAsync(async customData => await dataPathRepository.GetDataPathByNameAsync("FileServerPath", null, cancellationToken)
                .Then(dataPath => (customData, dataPath)))
            .Then<(Shared.Domain.Entities.Data.CustomData, Shared.Domain.Entities.Data.DataPath), ActionResult>(tuple =>
            {
                var (customData, dataPath) = tuple;
                // ValC is joined to the data path's value after every ".\" is removed. On Windows,
                // "D:\files" and ".\docs\a.pdf" give "D:\files\docs\a.pdf". If the remainder is
                // rooted, Path.Combine returns it and drops the base.
                var fullPath = Path.Combine(dataPath.DataPathValue, customData.ValC.Replace(@".\", ""));

                // A missing file becomes a NotFound error that reaches HandleErrors.
                if (!System.IO.File.Exists(fullPath))
                {
                    return Error.NotFound("General.NotFound", $"PDF file '{fullPath}' not found for CustomData Nr {customData.Nr}.");
                }

                try
                {
                    var responseBodyFeature = HttpContext.Features.Get<Microsoft.AspNetCore.Http.Features.IHttpResponseBodyFeature>();
                    // Turns off response buffering so the file is streamed rather than held in
                    // memory; the null-conditional call covers a server that lacks the feature.
                    responseBodyFeature?.DisableBuffering();

                    // An explicit false sends the file without a download name, so no attachment
                    // header is set. Null or true passes the file name, which marks the response
                    // as an attachment. The trailing false disables range requests.
                    return (ActionResult)(isForDownload != null && !isForDownload.Value
                        ? PhysicalFile(fullPath, "application/pdf", false)
                        : PhysicalFile(fullPath, "application/pdf", Path.GetFileName(fullPath), false));

                }
                catch (Exception ex)
                {
                    // PhysicalFile only builds the result; the file is read later, when the result
                    // executes, outside this try block.
                    return Error.Failure("General.Failure", $"Error reading PDF file '{fullPath}': {ex.Message}");
                }
            });

        // On success the built ActionResult is returned as is; any error in the chain, including
        // the NotFound and Failure above, is mapped by HandleErrors.
        return result.Match(
            actionResult => actionResult,
            HandleErrors);
    }
}
