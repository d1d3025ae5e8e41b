using Microsoft.AspNetCore.OData.Query;
using LanriNor.Mobile.Service.Application.Dtos.OData;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Application.Repositories
{
    /// <summary>
    /// Read-only access to action types; there are no create, update or delete operations here.
    /// </summary>
    public interface IActionTypeRepository
    {
        /// <summary>
        /// Retrieves a collection of action types based on the specified OData query options.
        /// </summary>
        /// <remarks>Use this method to query and retrieve action types with OData support for filtering, 
        /// ordering, paging, and projecting.</remarks>
        /// <param name="options">The OData query options that define filtering, sorting, paging, and projection for the query.</param>
        /// <returns>An <see cref="ODataResult"/> containing the queried items and a flag indicating whether more data is available for paging.</returns>
        ODataResult GetActionTypes(ODataQueryOptions<ActionType> options);

        /// <summary>
        /// Gets the <see cref="ActionType"/> based on specified id.
        /// </summary>
        /// <param name="id">The id of the <see cref="ActionType"/>.</param>
        /// <returns>An <see cref="IQueryable{T}"/> containing the request <see cref="ActionType"/>.</returns>
        IQueryable<ActionType> GetActionType(int id);
    }
}
