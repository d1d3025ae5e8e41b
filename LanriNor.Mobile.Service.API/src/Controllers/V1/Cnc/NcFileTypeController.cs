/*
 * Serves the icon stored for an NC object type as a JPEG, resized by the image service.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using LanriNor.Mobile.Service.Ipc.Interfaces;
using LanriNor.Mobile.Service.Infrastructure.Persistence;

namespace LanriNor.Mobile.Service.API.Controllers.V1.Cnc;

/// <summary>
/// CNC NC-File-Type Controller.
/// </summary>
public sealed class NcFileTypeController : ApiControllerBase
{
    [ProducesResponseType(StatusCodes.Status404NotFound)]
    [HttpGet("{id}/image")]
    public async Task<ActionResult> GetImage(
        int id,
        [FromQuery] int? width,
        [FromQuery] int? height,
        [FromServices] IToolImageService imageSvc,
        [FromServices] WTDataDbContext wtDataContext,
        CancellationToken cancellationToken = default
    )
    {
        // Projects only the FileIcon column without change tracking, so the result is null both
        // when no type has this Nr and when its icon is null.
        byte[]? ncFileType = await wtDataContext.NcobjectTypes
            .AsNoTracking()
            .Where(x => x.Nr == id)
            .Select(x => x.FileIcon)
            .FirstOrDefaultAsync(cancellationToken);

        if (ncFileType == null)
        {
            return NotFound(id);
        }

        // A missing dimension falls back to 25, so a request with only width=40 converts to 40 by
        // 25.
        byte[] ncFileTypeImage = await imageSvc.ConvertDrawingToJpgAsync(new ConvertDrawingToJpgReq()
        {
            Image = ncFileType,
            Width = width ?? 25,
            Height = height ?? 25
        });

        return File(ncFileTypeImage, "image/jpeg");
    }
}
