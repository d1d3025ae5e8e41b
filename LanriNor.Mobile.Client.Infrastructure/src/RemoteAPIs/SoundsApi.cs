/*
 * Talks to the server's Sounds controller, storing, fetching, checksumming and removing one sound
 * per NotificationKind. Every URL names the sound by the kind's integer value, so kind 3 maps to
 * Sounds/3 and its checksum to Sounds/crc/3. Uploads send the bytes as multipart form data. The
 * other calls pass the built URL straight to the shared HTTP service and return its ErrorOr
 * result.
 */
#region Using

using ErrorOr;
using Flurl;
using System.Net.Http.Headers;
using LanriNor.Mobile.Client.Application.Features.RemoteApis;
using LanriNor.Mobile.Client.Infrastructure.Http;
using LanriNor.Mobile.Shared.Domain.Notifications;

#endregion

namespace LanriNor.Mobile.Client.Infrastructure.RemoteAPIs;

/// <summary>
/// Sounds controller API class
/// </summary>
/// <seealso cref="RemoteApiBase" />
/// <seealso cref="ISoundsApi" />
/// <remarks>
/// Sounds controller API class
/// </remarks>
internal class SoundsApi(IApiHttpService apiHttpService) : RemoteApiBase(apiHttpService), ISoundsApi
{
    private const string ControllerName = "Sounds";
    private const string CrcSegment = "crc";

    public async Task<ErrorOr<Success>> UploadAsync(NotificationKind kind, byte[] content, string contentType, CancellationToken cancellationToken = default)
    {
        // The form and its byte content are disposed when the method ends, after the awaited post
        // has finished sending them.
        using var form = new MultipartFormDataContent();
        using var notification = new ByteArrayContent(content);

        // The caller's contentType labels the file part; MediaTypeHeaderValue throws on a null or
        // malformed value before any request is made.
        notification.Headers.ContentType = new MediaTypeHeaderValue(contentType);
        // The part is posted under the field name file with a file name built from the kind, for
        // example sound-3 for kind 3.
        form.Add(notification, "file", $"sound-{(int)kind}");

        return await ApiHttpService.PostAsync<HttpContent, Success>(GetUrl(ControllerName)
                                                                        .AppendPathSegment(((int)kind).ToString())
                                                                        .ToUri(),
                                                                    form,
                                                                    cancellationToken);
    }

    /// <summary>
    /// Uses DownloadContentAsync rather than GetAsync, so the bytes come back from the service with
    /// no stream copy in this class.
    /// </summary>
    public async Task<ErrorOr<byte[]>> DownloadAsync(NotificationKind kind, CancellationToken cancellationToken = default)
    {
        return await ApiHttpService.DownloadContentAsync(GetUrl(ControllerName)
                                                             .AppendPathSegment(((int)kind).ToString())
                                                             .ToUri(),
                                                         cancellationToken);
    }

    public async Task<ErrorOr<string>> GetCrcAsync(NotificationKind kind, CancellationToken cancellationToken = default)
    {
        // CrcSegment comes before the kind, which keeps the checksum route Sounds/crc/{kind} apart
        // from the sound route Sounds/{kind}.
        return await ApiHttpService.GetAsync<string>(GetUrl(ControllerName)
                                                         .AppendPathSegments([CrcSegment, ((int)kind).ToString()])
                                                         .ToUri(),
                                                     cancellationToken);
    }

    public async Task<ErrorOr<Success>> DeleteAsync(NotificationKind kind, CancellationToken cancellationToken = default)
    {
        return await ApiHttpService.DeleteAsync(GetUrl(ControllerName)
                                                    .AppendPathSegment(((int)kind).ToString())
                                                    .ToUri(),
                                                cancellationToken);
    }
}
