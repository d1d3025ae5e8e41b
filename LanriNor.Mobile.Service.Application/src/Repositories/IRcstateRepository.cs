/*
 * Reads Rcstate records either as an OData result shaped by query options or as a deferred query
 * for one id.
 */
using Microsoft.AspNetCore.OData.Query;
using LanriNor.Mobile.Service.Application.Dtos.OData;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Application.Repositories;

public interface IRcstateRepository
{
	ODataResult GetRCStates(ODataQueryOptions<Rcstate> options);

	IQueryable<Rcstate> GetRCState(int id);
}
