/*
 * Stores, serves and deletes sound files keyed by an integer id, through a sound service held in a
 * field. Upload validates in a fixed order before the service is touched: a known id, a non-empty
 * file, the size limit from application settings, then an allowed content type, and the first
 * failure returns a validation error. Reads come in three forms: a file served from its location
 * on disk, content sent through File, or the stored hash value. Upload and delete both pass the
 * caller's lowercased identity name to the service.
 */
using ErrorOr;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Options;
using Swashbuckle.AspNetCore.Annotations;
using LanriNor.Mobile.Service.API.Features;
using LanriNor.Mobile.Service.Application.Services;
using LanriNor.Mobile.Service.Domain.Settings;
using LanriNor.Mobile.Shared.Domain.Dtos.Sounds;
using LanriNor.Mobile.Shared.Domain.Models;

namespace LanriNor.Mobile.Service.API.Controllers.V1;

public sealed class SoundsController(ISoundService soundService) : ApiControllerBase
{
    private readonly ISoundService _soundService = soundService;

    [ProducesResponseType(StatusCodes.Status204NoContent)]
    [ProducesResponseType(StatusCodes.Status400BadRequest)]
    [HttpPost("{id:int}")]
    public async Task<ActionResult> UploadAsync(
        [FromRoute] int id,
        IFormFile file,
        [FromServices] IOptions<AppSettings> appSettings,
        CancellationToken cancellationToken = default)
    {
        // The id check comes first, so an unknown id is rejected without inspecting the upload at
        // all.
        if (!SoundConsts.IsKnownSoundFileId(id))
        {
            return HandleError(Error.Validation(
                "General.Validation",
                $"Unknown sound file identifier '{id}'."
            ));
        }

        // A missing form field binds file as null, and both null and a zero-length upload are
        // refused here.
        if (file == null || file.Length == 0)
        {
            return HandleError(Error.Validation(
                "General.Validation",
                "No file content was provided."
            )); 
        }

        // The limit is read from options on each request; a 2048-byte file passes a 2048 limit,
        // because only strictly larger files fail.
        var maxSize = appSettings.Value.MaxSoundFileSizeLimitInBytes;
        if (file.Length > maxSize)
        {
            return HandleError(Error.Validation(
                "General.Validation",
                $"File exceeds the maximum allowed size of {maxSize} bytes."
            ));
        }

        // The content type is checked last, after the size, so an oversized file of an unsupported
        // type reports the size error.
        if (!SoundConsts.IsAllowedAudioContentType(file.ContentType))
        {
            return HandleError(Error.Validation(
                "General.Validation",
                $"Audio content type '{file.ContentType}' is not supported."
            ));
        }

        // The lowercased identity name, or an empty string when the user has no name, is what the
        // service receives as the client.
        var client = HttpContext.User.Identity?.Name?.ToLower() ?? string.Empty;

        // The stream is disposed when the method returns, so the service has to finish reading it
        // within the awaited upload call.
        await using var stream = file.OpenReadStream();
        var result = await _soundService.UploadAsync(id, file.ContentType, stream, client, cancellationToken);
        return HandleResult(result);
    }

    [ProducesResponseType(StatusCodes.Status200OK)]
    [ProducesResponseType(StatusCodes.Status404NotFound)]
    [HttpGet("streamed/{id:int}")]
    public async Task<ActionResult> GetStreamedAsync(
        [FromRoute] int id,
        CancellationToken cancellationToken = default)
    {
        var result = await _soundService.GetSoundFileLocationAsync(id, cancellationToken);

        // On success the file at the location's full path is sent from disk with the location's
        // content type; errors go to HandleErrors.
        return result.Match<ActionResult>(
            location => PhysicalFile(location.FullPath, location.ContentType),
            HandleErrors);
    }

    [ProducesResponseType(StatusCodes.Status200OK)]
    [ProducesResponseType(StatusCodes.Status404NotFound)]
    [HttpGet("{id:int}")]
    public async Task<ActionResult> GetAsync(
        [FromRoute] int id,
        CancellationToken cancellationToken = default)
    {
        var result = await _soundService.GetSoundContentAsync(id, cancellationToken);

        return result.Match<ActionResult>(
            content => File(content.Content, content.ContentType),
            HandleErrors);
    }

    [ProducesResponseType(typeof(string), StatusCodes.Status200OK)]
    [ProducesResponseType(StatusCodes.Status404NotFound)]
    [HttpGet("crc/{id:int}")]
    public async Task<ActionResult<string>> GetCrcAsync(
        [FromRoute] int id,
        CancellationToken cancellationToken = default)
    {
        var result = await _soundService.GetSoundHashAsync(id, cancellationToken);
        return HandleResult(result);
    }

    [ProducesResponseType(StatusCodes.Status204NoContent)]
    [ProducesResponseType(StatusCodes.Status400BadRequest)]
    [HttpDelete("{id:int}")]
    public async Task<ActionResult> DeleteAsync(
        [FromRoute] int id,
        CancellationToken cancellationToken = default)
    {
        // The client is derived the same way as in upload, so the service sees one consistent
        // lowercased name for both operations.
        var client = HttpContext.User.Identity?.Name?.ToLower() ?? string.Empty;
        var result = await _soundService.DeleteAsync(id, client, cancellationToken);
        return HandleResult(result);
    }
}
