using ErrorOr;
using LanriNor.Mobile.Service.Application.Pocos.Sounds;

namespace LanriNor.Mobile.Service.Application.Services;

/// <summary>
/// Provides soundfile management.
/// </summary>
public interface ISoundService
{
    /// <summary>
    /// Uploads the specified <see cref="SoundFileType"/> sound file.
    /// </summary>
    /// <param name="id">Indicates the soundfile upload configuration.</param>
    /// <param name="contentType">The multipart boundary.</param>
    /// <param name="content">The sound file stream content.</param>
    /// <param name="user">The user that performs the upload operation.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>A task that represents the asynchronous operation. The task result contains <see cref="Created"/> or an error.</returns>
    Task<ErrorOr<Created>> UploadAsync(int id, string contentType, Stream content, string user, CancellationToken cancellationToken = default);

    /// <summary>
    /// Retrieves the current soundfile path in the settings.
    /// </summary>
    /// <param name="id">Indicates the soundfile upload configuration.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>A task that represents the asynchronous operation. The task result contains <see cref="SoundFileLocation"/> or an error.</returns>
    Task<ErrorOr<SoundFileLocation>> GetSoundFileLocationAsync(int id, CancellationToken cancellationToken = default);

    /// <summary>
    /// Retrieves the current soundfile content specified form the configuration path in the settings.
    /// </summary>
    /// <param name="id">Indicates the soundfile upload configuration.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>A task that represents the asynchronous operation. The task result contains <see cref="SoundFileContent"/> or an error.</returns>
    Task<ErrorOr<SoundFileContent>> GetSoundContentAsync(int id, CancellationToken cancellationToken = default);

    /// <summary>
    /// Retrieves the current soundfile hash specified form the configuration path in the settings.
    /// </summary>
    /// <param name="id">Indicates the soundfile upload configuration.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>A task that represents the asynchronous operation. The task result contains an error or the hash value string.</returns>
    Task<ErrorOr<string>> GetSoundHashAsync(int id, CancellationToken cancellationToken = default);

    /// <summary>
    /// Deletes the current soundfile content specified form the configuration path in the settings.
    /// </summary>
    /// <param name="id">Indicates the soundfile upload configuration.</param>
    /// <param name="user">The user that performs the delete operation.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>A task that represents the asynchronous operation. The task result contains <see cref="Deleted"/> or an error.</returns>
    Task<ErrorOr<Deleted>> DeleteAsync(int id, string user, CancellationToken cancellationToken = default);
}
