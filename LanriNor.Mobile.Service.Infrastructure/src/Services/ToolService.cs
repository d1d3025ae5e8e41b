/*
 * Loads part pictures, mask-sub pictures and assembly drawings as byte arrays through the EF Core
 * context. Part and assembly images are sent to the image service for JPEG conversion, with 800 by
 * 600 at quality 100 used for any size or quality the request leaves out. Mask-sub pictures are
 * returned as stored. When no record or picture is found, these methods return null bytes as a
 * value rather than a NotFound error.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

using ErrorOr;

using LanriNor.Mobile.Service.Application.Http;
using LanriNor.Mobile.Service.Application.Services;
using LanriNor.Mobile.Service.Infrastructure.Persistence;
using LanriNor.Mobile.Service.Ipc.Interfaces;

namespace LanriNor.Mobile.Service.Infrastructure.Services;

/// <summary>
/// Handles the Part and Assembly picture including the drawing.
/// </summary>
internal class ToolService(
    ILogger<ToolService> logger,
    WTDataDbContext wtDataDbContext,
    IToolImageService toolImageService
        ) : InfrastructureBase(logger), IToolService
{
    private readonly WTDataDbContext _wtDataDbContext = wtDataDbContext;
    private readonly IToolImageService _toolImageService = toolImageService;

    public async Task<ErrorOr<byte[]>> GetPartPicAsync(int id, ToolImageRequest request, CancellationToken cancellationToken = default)
    {
        // The projection yields null both when no part has this id and when its picture detail is
        // null, and either case skips conversion.
        var picDetail = await _wtDataDbContext.Parts
            .Include(x => x.PartPic)
            .Where(x => x.Id == id)
            .Select(x => x.PartPic.PicDetail)
            .FirstOrDefaultAsync(cancellationToken);

        if (picDetail is not null)
        {
            try
            {
                // Each missing request value takes its own default: a request with Width 1024 and
                // nothing else converts at 1024 by 600, quality 100.
                picDetail = await _toolImageService.ConvertDrawingToJpgAsync(new ConvertDrawingToJpgReq
                {
                    Image = picDetail,
                    Width = request.Width.GetValueOrDefault(800),
                    Height = request.Height.GetValueOrDefault(600),
                    Quality = request.Quality.GetValueOrDefault(100)
                });
            }
            catch (Exception)
            {
                // Any conversion exception becomes one Failure error, and its message is not kept.
                return Error.Failure(code: "General.Failure");
            }
        }

        return picDetail;
    }

    /// <summary>
    /// Runs two queries: one reads the part's mask-sub number, the other reads that mask sub's
    /// picture.
    /// </summary>
    public async Task<ErrorOr<byte[]>> GetPartMaskSubPicAsync(int partId, CancellationToken cancellationToken = default)
    {
        // Partsmasksubnr
        var masksubNr = await _wtDataDbContext.Parts
            .Where(p => p.Id == partId)
            .Select(p => p.MasksSubNr)
            .FirstOrDefaultAsync(cancellationToken);

        // A null or zero number means the part has no mask sub, and the method returns a null
        // array without a second query.
        if (masksubNr is null || masksubNr == 0)
            return (byte[])null!;

        var drawing = await _wtDataDbContext.MasksSubs
            .Where(m => m.Nr == masksubNr.Value)
            .Select(m => m.MasksSubPic)
            .FirstOrDefaultAsync(cancellationToken);

        // A number with no matching mask sub also gives null.
        return drawing;
    }

    public async Task<ErrorOr<byte[]>> GetAssemblyPicAsync(int id, ToolImageRequest request, CancellationToken cancellationToken = default)
    {
        // Assembly drawings are read from Tools by Nr and converted the same way as part pictures.
        var drawing = await _wtDataDbContext.Tools
            .Where(x => x.Nr == id)
            .Select(x => x.Drawing)
            .FirstOrDefaultAsync(cancellationToken);

        if (drawing is not null)
        {
            try
            {
                drawing = await _toolImageService.ConvertDrawingToJpgAsync(new ConvertDrawingToJpgReq
                {
                    Image = drawing,
                    Width = request.Width.GetValueOrDefault(800),
                    Height = request.Height.GetValueOrDefault(600),
                    Quality = request.Quality.GetValueOrDefault(100)
                });
            }
            catch (Exception)
            {
                return Error.Failure(code: "General.Failure");
            }
        }

        return drawing;
    }
}
