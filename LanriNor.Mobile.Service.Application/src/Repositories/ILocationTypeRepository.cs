/*
 * Reads location types either as an OData result shaped by query options or as a deferred query
 * for one id.
 */
using Microsoft.AspNetCore.OData.Query;
using LanriNor.Mobile.Service.Application.Dtos.OData;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Application.Repositories;

public interface ILocationTypeRepository
{
	ODataResult GetLocationTypes(ODataQueryOptions<LocationType> options);

	IQueryable<LocationType> GetLocationType(int id);
}
