/*
 * Reads data paths in two ways: a synchronous OData result built from query options, or a single
 * path found by name, optionally narrowed by a workstation id.
 */
using ErrorOr;
using Microsoft.AspNetCore.OData.Query;
using LanriNor.Mobile.Service.Application.Dtos.OData;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Application.Repositories;

public interface IDataPathRepository
{
    ODataResult GetDataPathsAsync(ODataQueryOptions<DataPath> options);

    Task<ErrorOr<DataPath>> GetDataPathByNameAsync(string name, int? workstationId = default, CancellationToken cancellationToken = default);
}
