/*
 * Declares asynchronous create, update and delete operations for two levels of class groups and
 * for classes, each returning an ErrorOr result that carries Created, Updated or Deleted on
 * success and errors otherwise.
 */
using ErrorOr;
using LanriNor.Mobile.Shared.Domain.Dtos.Classes;

namespace LanriNor.Mobile.Service.Application.Repositories
{
    public interface IClassService
    {
        Task<ErrorOr<Created>> CreateClassGroup1Async(ClassGroups1Dto classGroups1Dto, CancellationToken cancellationToken = default);

        /// <summary>
        /// Updates take no separate id, so the DTO alone has to identify the group to change.
        /// </summary>
        Task<ErrorOr<Updated>> UpdateClassGroup1Async(ClassGroups1Dto classGroups1Dto, CancellationToken cancellationToken = default);

        /// <summary>
        /// Deletes address a record only by its int id, and every cancellation token is optional.
        /// </summary>
        Task<ErrorOr<Deleted>> DeleteClassGroup1Async(int id, CancellationToken cancellationToken = default);

        Task<ErrorOr<Created>> CreateClassGroup2Async(ClassGroups2Dto classGroups2Dto, CancellationToken cancellationToken = default);

        Task<ErrorOr<Updated>> UpdateClassGroup2Async(ClassGroups2Dto classGroups2Dto, CancellationToken cancellationToken = default);

        Task<ErrorOr<Deleted>> DeleteClassGroup2Async(int id, CancellationToken cancellationToken = default);

        Task<ErrorOr<Created>> CreateClassAsync(ClassDto classDto, CancellationToken cancellationToken = default);

        Task<ErrorOr<Updated>> UpdateClassAsync(ClassDto classDto, CancellationToken cancellationToken = default);

        Task<ErrorOr<Deleted>> DeleteClassAsync(int id, CancellationToken cancellationToken = default);
    }
}
