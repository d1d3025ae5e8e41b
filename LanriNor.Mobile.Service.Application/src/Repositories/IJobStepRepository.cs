/*
 * Reads job steps either as an OData result shaped by query options or as a deferred query for a
 * single id.
 */
using Microsoft.AspNetCore.OData.Query;
using LanriNor.Mobile.Service.Application.Dtos.OData;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Application.Repositories;

public interface IJobStepRepository
{
	ODataResult GetJobSteps(ODataQueryOptions<JobStep> options);

	IQueryable<JobStep> GetJobStep(int id);
}
