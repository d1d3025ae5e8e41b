using ErrorOr;
using LanriNor.Mobile.Shared.Domain.Dtos.ToolList;

namespace LanriNor.Mobile.Service.Application.Services;

/// <summary>
/// Provides service operations for managing tool lists and their components.
/// </summary>
public interface IToolListService
{
    /// <summary>
    /// Creates a new tool list and imports all tools, components, and duplos if specified.
    /// </summary>
    /// <param name="dto">The tool list creation parameters.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>A task that represents the asynchronous operation. The task result contains <see cref="Created"/> or an error.</returns>
    Task<ErrorOr<Created>> CreateToolListAsync(CreateToolListDto dto, CancellationToken cancellationToken = default);

    /// <summary>
    /// Adds a tool to an existing tool list.
    /// </summary>
    /// <param name="dto">The tool list item creation parameters.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>A task that represents the asynchronous operation. The task result contains the success or an error.</returns>
    Task<ErrorOr<Created>> AddToolToListAsync(AddToolToListDto dto, CancellationToken cancellationToken = default);

    /// <summary>
    /// Adds a component to an existing tool list.
    /// </summary>
    /// <param name="dto">The component creation parameters.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>A task that represents the asynchronous operation. The task result contains the success or an error.</returns>
    Task<ErrorOr<Created>> AddComponentToListAsync(AddComponentToListDto dto, CancellationToken cancellationToken = default);

    /// <summary>
    /// Updates a tool list item's status with a reason.
    /// </summary>
    /// <param name="dto">The update parameters including tool list ID, tool ID, status, and reason.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>A task that represents the asynchronous operation. The task result contains success or an error.</returns>
    Task<ErrorOr<Updated>> UpdateToolListItemAsync(UpdateToolListItemDto dto, CancellationToken cancellationToken = default);
}
