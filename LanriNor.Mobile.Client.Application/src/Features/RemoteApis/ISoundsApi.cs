/*
 * Declares upload, download, CRC lookup and delete of sound content keyed by NotificationKind,
 * each returning an ErrorOr result.
 */
using ErrorOr;
using LanriNor.Mobile.Shared.Domain.Notifications;

namespace LanriNor.Mobile.Client.Application.Features.RemoteApis;

public interface ISoundsApi
{
    /// <summary>
    /// contentType is nullable and may be passed as null alongside the raw bytes.
    /// </summary>
    Task<ErrorOr<Success>> UploadAsync(NotificationKind kind, byte[] content, string? contentType,
        CancellationToken cancellationToken = default);

    Task<ErrorOr<byte[]>> DownloadAsync(NotificationKind kind, CancellationToken cancellationToken = default);
    /// <summary>
    /// The CRC comes back as a string, not a number.
    /// </summary>
    Task<ErrorOr<string>> GetCrcAsync(NotificationKind kind, CancellationToken cancellationToken = default);

    Task<ErrorOr<Success>> DeleteAsync(NotificationKind kind, CancellationToken cancellationToken = default);
}
