/*
 * Reads machines either as an OData result shaped by query options or as a deferred query for a
 * single id.
 */
using Microsoft.AspNetCore.OData.Query;
using LanriNor.Mobile.Service.Application.Dtos.OData;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Application.Repositories;

public interface IMachineRepository
{
    ODataResult GetMachines(ODataQueryOptions<Machine> options);

    IQueryable<Machine> GetMachine(int id);
}
