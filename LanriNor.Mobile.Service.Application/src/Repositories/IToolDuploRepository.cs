/*
 * Manages tool duplos. It lists them through OData narrowed by a request DTO and returns a
 * deferred query for one. Location place duplos can be listed the same way. A duplo's text id can
 * be checked for uniqueness. Create, update and delete record the acting user name, and a transfer
 * call moves a duplo using a dedicated DTO.
 */
using ErrorOr;
using Microsoft.AspNetCore.OData.Query;
using LanriNor.Mobile.Service.Application.Dtos.OData;
using LanriNor.Mobile.Service.Application.Dtos.Process;
using LanriNor.Mobile.Shared.Domain.Dtos.Process;
using LanriNor.Mobile.Shared.Domain.Entities.Data;
using LanriNor.Mobile.Service.Application.Http;

namespace LanriNor.Mobile.Service.Application.Repositories;

public interface IToolDuploRepository
{
    ODataResult GetToolDuplos(
        ODataQueryOptions<ToolDuplo> options,
        ToolDuploDto request);

    IQueryable<ToolDuplo> GetToolDuplo(int id);

    /// <summary>
    /// The outcome is signalled by whether the ErrorOr holds errors, since Success carries no
    /// value.
    /// </summary>
    Task<ErrorOr<Success>> IsToolDuploTextIdUniqueAsync(
        ToolDuploValidationRequest request,
        CancellationToken cancellationToken = default);

    ODataResult GetLocationPlaceDuplos(
        ODataQueryOptions<LocationPlaceDuplo> options,
        LocationPlaceDuploRequest request);

    /// <summary>
    /// Create and update share one DTO type; create yields a nullable int on success.
    /// </summary>
    Task<ErrorOr<int?>> CreateToolDuploAsync(
        CreateOrUpdateToolDuploDto request,
        string userName,
        CancellationToken cancellationToken = default);

    Task<ErrorOr<Success>> UpdateToolDuploAsync(
        CreateOrUpdateToolDuploDto request,
        string userName,
        CancellationToken cancellationToken = default);

    Task<ErrorOr<Deleted>> DeleteToolDuploAsync(
        int id,
        string userName,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Unlike create, update and delete, a transfer takes no user name.
    /// </summary>
    Task<ErrorOr<Success>> TransferDuploAsync(
        ToolDuploTransferDto request,
        CancellationToken cancellationToken = default);
}
