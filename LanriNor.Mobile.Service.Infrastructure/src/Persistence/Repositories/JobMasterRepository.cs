/*
 * Exposes JobMasters from the WTData context in two ways: an untracked list shaped by the OData
 * query options, and a single-id query that stays tracked.
 */
using Microsoft.AspNetCore.OData.Query;
using Microsoft.EntityFrameworkCore;
using LanriNor.Mobile.Service.Application.Dtos.OData;
using LanriNor.Mobile.Service.Application.Repositories;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Infrastructure.Persistence.Repositories;

internal class JobMasterRepository : IJobMasterRepository
{
    private readonly WTDataDbContext _dbContext;

    public JobMasterRepository(WTDataDbContext wtDataContext)
    {
        _dbContext = wtDataContext;
    }

    public ODataResult GetJobMasters(ODataQueryOptions<JobMaster> options)
    {
        return options.Query(_dbContext.JobMasters.AsNoTracking());
    }

    public IQueryable<JobMaster> GetJobMaster(int id)
    {
        // Returns a query rather than an entity, so nothing runs until the caller enumerates it,
        // and an unknown id yields an empty result.
        return _dbContext.JobMasters.Where(x => x.Id == id);
    }
}
