using ErrorOr;
using LanriNor.Mobile.Service.Application.Http;


namespace LanriNor.Mobile.Service.Application.Services;

/// <summary>
/// Provides services for tool management.
/// </summary>
public interface IToolService
{
    /// <summary>
    /// Retrieves a part picture by id.
    /// </summary>
    /// <param name="id">The part id.</param>
    /// <param name="request">The image request.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>A task that represents the asynchronous operation. The task result contains an error or image content.</returns>
    Task<ErrorOr<byte[]>> GetPartPicAsync(int id, ToolImageRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// Retrieves a part subpicture with cut mask and return its output stream.
    /// </summary>
    /// <param name="partId">The part id.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>A task that represents the asynchronous operation. The task result contains an error or image content.</returns>
    Task<ErrorOr<byte[]>> GetPartMaskSubPicAsync(int partId, CancellationToken cancellationToken = default);

    /// <summary>
    /// Retrieves an assembly picture by id.
    /// </summary>
    /// <param name="id">The assembly id.</param>
    /// <param name="request">The image request.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>A task that represents the asynchronous operation. The task result contains an error or image content.</returns>
    Task<ErrorOr<byte[]>> GetAssemblyPicAsync(int id, ToolImageRequest request, CancellationToken cancellationToken = default);

}
