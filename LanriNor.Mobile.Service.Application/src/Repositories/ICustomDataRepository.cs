/*
 * CRUD contract for CustomData: the OData listing and the lookup by nr return entities, while
 * create and update take CustomDataDto.
 */
using ErrorOr;
using Microsoft.AspNetCore.OData.Query;
using LanriNor.Mobile.Service.Application.Dtos.OData;
using LanriNor.Mobile.Shared.Domain.Dtos.CustomDataObjects;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Application.Repositories
{
    public interface ICustomDataRepository
    {
        ODataResult Get(ODataQueryOptions<CustomData> options);

        /// <summary>
        /// Returns an unexecuted query, so callers enumerate it to get the match.
        /// </summary>
        IQueryable<CustomData> GetById(int nr);

        Task<ErrorOr<Created>> CreateAsync(CustomDataDto customDataDto, CancellationToken cancellationToken = default);

        /// <summary>
        /// Update receives the target nr separately from the DTO, unlike create.
        /// </summary>
        Task<ErrorOr<Updated>> UpdateAsync(int nr, CustomDataDto customDataDto, CancellationToken cancellationToken = default);

        Task<ErrorOr<Deleted>> DeleteAsync(int nr, CancellationToken cancellationToken = default);
    }
}
