#region Using

using LanriNor.Mobile.Service.API.Features;
using LanriNor.Mobile.Service.Application.Dtos.OData;
using LanriNor.Mobile.Service.Infrastructure.Persistence;
using LanriNor.Mobile.Shared.Domain.Entities.Data;
using Microsoft.AspNetCore.Http.HttpResults;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.OData.Query;
using Microsoft.EntityFrameworkCore;

#endregion

namespace LanriNor.Mobile.Service.API.Controllers.V1.Cnc;

/// <summary>
/// Provides API endpoints for querying NC machines.
/// </summary>
public sealed class NcMachinesController(
    WTDataDbContext wtDataContext) : ApiControllerBase
{
    #region Query API

    /// <summary>
    /// Retrieves a queryable collection of NC machines, allowing filtering, sorting, selection, and paging via OData syntax.
    /// </summary>
    /// <param name="options">The OData query options applied to the NC machine collection.</param>
    [ProducesResponseType(StatusCodes.Status200OK, Type = typeof(ODataResult))]
    [HttpGet]
    public ODataResult Get(ODataQueryOptions<Ncmachine> options)
    {
        // AsNoTracking keeps the change tracker out of a read-only query, and the query stays
        // unexecuted so the OData options can still add filter, order and paging before it reaches
        // the database.
        IQueryable<Ncmachine> query = wtDataContext.Ncmachines.AsNoTracking();

        // The options are applied to the IQueryable itself, so filtering and paging are translated
        // into the database query rather than done in memory.
        return options.Query(query);
    }

    /// <summary>
    /// Retrieves an NC machine by its unique identifier, allowing filtering, sorting, selection, and paging via OData syntax.
    /// </summary>
    /// <param name="id">The unique identifier of the NC machine.</param>
    /// <param name="options">The OData query options applied to the result.</param>
    [ProducesResponseType(StatusCodes.Status200OK, Type = typeof(Ncmachine))]
    [ProducesResponseType(StatusCodes.Status404NotFound)]
    [HttpGet("{id}")]
    [EnableQuery] // Also allowing EnableQuery
    public ActionResult Get(int id, ODataQueryOptions<Ncmachine> options)
    {
        // The key filter is applied before the OData options, so a client $filter can only narrow
        // this single row and never widen the result to other machines.
        IQueryable<Ncmachine> query = wtDataContext.Ncmachines
            .AsNoTracking()
            .Where(x => x.Nr == id);

        // QuerySingle turns the narrowed query into one entity, answering 404 when the key filter
        // leaves no row.
        return options.QuerySingle(query);
    }
    #endregion
}
