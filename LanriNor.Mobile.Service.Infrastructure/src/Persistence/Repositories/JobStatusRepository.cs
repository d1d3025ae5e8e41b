/*
 * Serves job statuses read-only from the data context, either as the full set shaped by OData
 * query options or as a query for a single status by Id, without change tracking.
 */
using Microsoft.AspNetCore.OData.Query;
using Microsoft.EntityFrameworkCore;
using LanriNor.Mobile.Service.Application.Dtos.OData;
using LanriNor.Mobile.Service.Application.Repositories;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Infrastructure.Persistence.Repositories;

internal class JobStatusRepository(WTDataDbContext wtDataContext) : IJobStatusRepository
{
    private readonly WTDataDbContext _wtDataContext = wtDataContext;

    /// <summary>
    /// The base query is sorted by Id before the caller's OData options are applied to it.
    /// </summary>
    public ODataResult GetJobStatus(ODataQueryOptions<JobStatus> options) =>
        options
        .Query(_wtDataContext.JobStatuses.AsNoTracking().OrderBy(x => x.Id));

    /// <summary>
    /// Returns a deferred query, so an unknown id gives an empty sequence rather than an error.
    /// </summary>
    public IQueryable<JobStatus> GetJobStatus(int id) =>
        _wtDataContext.JobStatuses
        .AsNoTracking()
        .Where(x => x.Id == id);
}
