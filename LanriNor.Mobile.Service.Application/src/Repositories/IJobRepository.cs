/*
 * Reads and changes jobs. Listing takes OData options plus a job DTO request, single reads return
 * a deferred query, and update and delete work by id.
 */
using ErrorOr;
using Microsoft.AspNetCore.OData.Query;
using LanriNor.Mobile.Service.Application.Dtos;
using LanriNor.Mobile.Service.Application.Dtos.OData;
using LanriNor.Mobile.Shared.Domain.Dtos.Process;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Application.Repositories;

public interface IJobRepository
{
	ODataResult GetJobs(
		ODataQueryOptions<Job> options,
		JobDto jobsRequest);

	IQueryable<Job> GetJob(int id);

	Task<ErrorOr<Success>> UpdateJobAsync(int id, JobUpdateRequest request, string userName, CancellationToken cancellationToken = default);

    Task<ErrorOr<Deleted>> DeleteJobAsync(int id, CancellationToken cancellationToken = default);

    /// <summary>
    /// Takes the step the caller treats as current and yields an int on success; like the update,
    /// it records the acting user name.
    /// </summary>
    Task<ErrorOr<int>> GotoNextStepAsync(int jobId, int currentStep, string userName, CancellationToken cancellationToken = default);
}
