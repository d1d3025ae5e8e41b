/*
 * Handles transactions, which are read as RoleActionAccount entities through OData or a deferred
 * query by id, but written from a TransactionDto. Create yields a nullable int, and delete takes a
 * number.
 */
using ErrorOr;
using Microsoft.AspNetCore.OData.Query;
using LanriNor.Mobile.Service.Application.Dtos.Logistics;
using LanriNor.Mobile.Service.Application.Dtos.OData;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Application.Repositories;

public interface ITransactionRepository
{
    ODataResult GetTransactions(ODataQueryOptions<RoleActionAccount> options);

    IQueryable<RoleActionAccount> GetTransaction(int id);

    Task<ErrorOr<int?>> CreateTransactionAsync(TransactionDto transaction, CancellationToken cancellationToken);

    Task<ErrorOr<Success>> UpdateTransactionAsync(TransactionDto transaction, CancellationToken cancellationToken);

    Task<ErrorOr<Success>> DeleteTransactionAsync(int nr, CancellationToken cancellationToken);
}
