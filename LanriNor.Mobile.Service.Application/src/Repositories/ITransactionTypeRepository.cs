/*
 * Reads transaction types, stored as ActionType entities, either as an OData result or as a
 * deferred query for one id.
 */
using Microsoft.AspNetCore.OData.Query;
using LanriNor.Mobile.Service.Application.Dtos.OData;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Application.Repositories;

public interface ITransactionTypeRepository
{
	ODataResult GetTransactionTypes(ODataQueryOptions<ActionType> options);

	IQueryable<ActionType> GetTransactionType(int id);
}
