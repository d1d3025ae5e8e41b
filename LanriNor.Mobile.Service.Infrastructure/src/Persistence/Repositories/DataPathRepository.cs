/*
 * Exposes DataPath rows from WTDataDbContext, either as an OData query over the untracked set or
 * as a single lookup by name with an optional workstation filter.
 */
using ErrorOr;
using Microsoft.EntityFrameworkCore;
using LanriNor.Mobile.Service.Application.Dtos.OData;
using LanriNor.Mobile.Service.Application.Repositories;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Infrastructure.Persistence.Repositories;

internal class DataPathRepository : IDataPathRepository
{
    private readonly WTDataDbContext _wtDataContext;

    public DataPathRepository(WTDataDbContext wtDataContext)
    {
        _wtDataContext = wtDataContext;
    }

    public ODataResult GetDataPathsAsync(Microsoft.AspNetCore.OData.Query.ODataQueryOptions<DataPath> options)
        => options.Query(_wtDataContext.DataPaths.AsNoTracking());

    public async Task<ErrorOr<DataPath>> GetDataPathByNameAsync(string name, int? workstationId = null, CancellationToken cancellationToken = default)
    {
        // A null workstationId turns off the workstation test, so any row with the name matches;
        // with workstationId 5 only rows whose WorkstationId is 5 match. No match gives NotFound.
        var dp = await _wtDataContext.DataPaths.AsNoTracking()
            .FirstOrDefaultAsync(dp => dp.Dpname == name && (workstationId == null || dp.WorkstationId == workstationId), cancellationToken);

        if (dp is null)
        {
            return Error.NotFound(description: $"DataPath with name '{name}' not found.");
        }

        return dp;
    }
}
