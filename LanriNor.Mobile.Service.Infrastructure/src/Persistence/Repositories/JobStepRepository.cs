/*
 * Serves job steps read-only from the data context, either as the full untracked set shaped by
 * OData query options or as a query filtered to one Id.
 */
using Microsoft.AspNetCore.OData.Query;
using Microsoft.EntityFrameworkCore;
using LanriNor.Mobile.Service.Application.Dtos.OData;
using LanriNor.Mobile.Service.Application.Repositories;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Infrastructure.Persistence.Repositories;

internal class JobStepRepository(WTDataDbContext wtDataContext) : IJobStepRepository
{
    private readonly WTDataDbContext _wtDataContext = wtDataContext;

    public ODataResult GetJobSteps(ODataQueryOptions<JobStep> options) =>
        options
        .Query(_wtDataContext.JobSteps.AsNoTracking());

    /// <summary>
    /// Nothing runs until the caller enumerates this query, and an id with no row gives an empty
    /// result.
    /// </summary>
    public IQueryable<JobStep> GetJobStep(int id) =>
        _wtDataContext.JobSteps
        .AsNoTracking()
        .Where(x => x.Id == id);
}
