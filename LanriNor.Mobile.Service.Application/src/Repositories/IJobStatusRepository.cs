/*
 * Reads job statuses as an OData result or as a deferred query for one id; both overloads are
 * named GetJobStatus and differ only in parameter type.
 */
using Microsoft.AspNetCore.OData.Query;
using LanriNor.Mobile.Service.Application.Dtos.OData;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Application.Repositories;

public interface IJobStatusRepository
{
    ODataResult GetJobStatus(ODataQueryOptions<JobStatus> options);

	IQueryable<JobStatus> GetJobStatus(int id);
}
