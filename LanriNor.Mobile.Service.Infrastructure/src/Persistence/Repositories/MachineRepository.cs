/*
 * Gives read-only access to machine rows in WTDataDbContext. Both methods build on Machines with
 * change tracking off and save nothing.
 */
using Microsoft.AspNetCore.OData.Query;
using Microsoft.EntityFrameworkCore;
using LanriNor.Mobile.Service.Application.Dtos.OData;
using LanriNor.Mobile.Service.Application.Repositories;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Infrastructure.Persistence.Repositories;

internal class MachineRepository : IMachineRepository
{
    private readonly WTDataDbContext _wtDataContext;

    public MachineRepository(WTDataDbContext wtDataContext)
    {
        _wtDataContext = wtDataContext;
    }

    /// <summary>
    /// The untracked query goes through the OData options, so filtering, ordering and paging from
    /// the request run against the database query.
    /// </summary>
    public ODataResult GetMachines(ODataQueryOptions<Machine> options)
    {
        var machines = _wtDataContext.Machines
            .AsNoTracking();

        return options.Query(machines);
    }

    /// <summary>
    /// Returns an unexecuted query filtered on Nr, which can match zero or more rows; the caller
    /// composes and runs it.
    /// </summary>
    public IQueryable<Machine> GetMachine(int id)
    {
        return _wtDataContext.Machines
            .AsNoTracking()
            .Where(x => x.Nr == id);
    }
}
