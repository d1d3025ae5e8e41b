/*
 * Stores and reads transaction records (RoleActionAccount rows) through an EF Core context and
 * reports a missing record as an ErrorOr error rather than an exception. Reads use no-tracking
 * queries: the listing applies OData query options to the whole set, and the single lookup returns
 * an unexecuted query filtered by Nr. Create and update both go through UpdateEntityFieldsAsync,
 * which checks the action type, then the source account, then the destination account, and stops
 * at the first one missing. SaveChangesAsync runs only after every check passes. Update and delete
 * first load a tracked entity and return a conflict error if it is absent.
 */
using ErrorOr;
using Microsoft.AspNetCore.OData.Query;
using Microsoft.EntityFrameworkCore;
using LanriNor.Mobile.Service.Application.Dtos.Logistics;
using LanriNor.Mobile.Service.Application.Dtos.OData;
using LanriNor.Mobile.Service.Application.Repositories;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Infrastructure.Persistence.Repositories;

internal class TransactionRepository : ITransactionRepository
{
    /// <summary>
    /// One context is shared by all methods, so the entity loaded by update or delete is the one
    /// its SaveChangesAsync call writes.
    /// </summary>
    private readonly WTDataDbContext _dbContext;

    public TransactionRepository(WTDataDbContext wtDataContext)
    {
        _dbContext = wtDataContext;
    }

    public ODataResult GetTransactions(ODataQueryOptions<RoleActionAccount> options)
    {
        // No tracking is needed because the returned rows are only read.
        return options.Query(_dbContext.RoleActionAccounts.AsNoTracking());
    }
    public IQueryable<RoleActionAccount> GetTransaction(int id)
    {
        // Returned unexecuted, so the caller can project or run it; a missing Nr yields an empty
        // sequence, not an error.
        return _dbContext.RoleActionAccounts
            .AsNoTracking()
            .Where(x => x.Nr == id);
    }
    public async Task<ErrorOr<int?>> CreateTransactionAsync(TransactionDto transaction, CancellationToken cancellationToken)
    {
        var newItem = new RoleActionAccount();
        // Validation runs before Add, so a DTO that fails a check never attaches a new entity to
        // the context.
        var updateResult = await UpdateEntityFieldsAsync(newItem, transaction, cancellationToken);

        return await updateResult.MatchFirstAsync<ErrorOr<int?>>(
            async _ =>
            {
                _dbContext.RoleActionAccounts.Add(newItem);
                await _dbContext.SaveChangesAsync(cancellationToken);
                // Read after SaveChangesAsync, so a key the database generates on insert has
                // already been written back to the entity.
                return newItem.Nr;
            },
            error => Task.FromResult<ErrorOr<int?>>(error));
    }
    public async Task<ErrorOr<Success>> UpdateTransactionAsync(TransactionDto transaction, CancellationToken cancellationToken)
    {
        // This query has no AsNoTracking, so the field changes made below are detected and saved
        // without an explicit Update call.
        var item = await EnsureTransactionExistAsync(_dbContext.RoleActionAccounts.FirstOrDefaultAsync(x => x.Nr == transaction.Nr, cancellationToken));

        return await item.MatchFirstAsync<ErrorOr<Success>>(
            async oldItem =>
            {
                var updateResult = await UpdateEntityFieldsAsync(oldItem, transaction, cancellationToken);

                return await updateResult.MatchFirstAsync<ErrorOr<Success>>(
                    async _ =>
                    {
                        await _dbContext.SaveChangesAsync(cancellationToken);
                        return Result.Success;
                    },
                    error => Task.FromResult<ErrorOr<Success>>(error));
            },
            error => Task.FromResult<ErrorOr<Success>>(error));
    }
    public async Task<ErrorOr<Success>> DeleteTransactionAsync(int nr, CancellationToken cancellationToken)
    {
        var item = await EnsureTransactionExistAsync(_dbContext.RoleActionAccounts.FirstOrDefaultAsync(x => x.Nr == nr, cancellationToken));

        return await item.MatchFirstAsync<ErrorOr<Success>>(
            async oldItem =>
            {
                // The row is loaded first so that a missing Nr returns the conflict error instead
                // of reaching Remove.
                _dbContext.RoleActionAccounts.Remove(oldItem);
                await _dbContext.SaveChangesAsync(cancellationToken);
                return Result.Success;
            },
            error => Task.FromResult<ErrorOr<Success>>(error));
    }
    /// <summary>
    /// Takes the pending query instead of an id, so each caller builds its own lookup and this
    /// method only maps a null result to an error.
    /// </summary>
    private static async Task<ErrorOr<RoleActionAccount>> EnsureTransactionExistAsync(Task<RoleActionAccount?> task)
    {
        var item = await task;

        if (item is null)
        {
            return Error.Conflict("General.Conflict", "Transaction is not found");
        }
        return item;
    }
    private static async Task<ErrorOr<Success>> EnsureTransactionTypeExistAsync(Task<ActionType?> task)
    {
        var item = await task;

        if (item is null)
        {
            return Error.Conflict("General.Conflict", "Transaction type is not found");
        }
        return Result.Success;
    }
    private static async Task<ErrorOr<Success>> EnsureTransactionAccountExistAsync(Task<Account?> task)
    {
        var item = await task;

        if (item is null)
        {
            return Error.Conflict("General.Conflict", "Transaction is not found");
        }
        return Result.Success;
    }
    /// <summary>
    /// Each check is its own database query. If ActionTypeNr is missing, neither account query runs
    /// and the type's conflict error is returned.
    /// </summary>
    private async Task<ErrorOr<Success>> UpdateEntityFieldsAsync(RoleActionAccount targetItem, TransactionDto transaction, CancellationToken cancellationToken)
    {
        var checkType = await EnsureTransactionTypeExistAsync(_dbContext.ActionTypes.FirstOrDefaultAsync(x => x.Nr == transaction.ActionTypeNr, cancellationToken));

        return await checkType.MatchFirstAsync<ErrorOr<Success>>(
            async _ =>
            { 
                var checkAccountFrom = await EnsureTransactionAccountExistAsync(_dbContext.Accounts.FirstOrDefaultAsync(x => x.Nr == transaction.AccountNrFrom, cancellationToken));
                return await checkAccountFrom.MatchFirstAsync<ErrorOr<Success>>(
                    async _ =>
                    {
                        var checkAccountTo = await EnsureTransactionAccountExistAsync(_dbContext.Accounts.FirstOrDefaultAsync(x => x.Nr == transaction.AccountNrTo, cancellationToken));

                        // The rest of the work is synchronous, so MatchFirst is used. A missing
                        // destination account is rewrapped as a Failure with the same description,
                        // while missing-type and missing-source errors stay Conflict.
                        return checkAccountTo.MatchFirst<ErrorOr<Success>>(
                            _ =>
                            {
                                targetItem.Caption = transaction.Caption;
                                
                                targetItem.AccountNrFrom = transaction.AccountNrFrom;
                                // Each navigation is loaded again with a blocking query, so the
                                // entity holds both the foreign key and the related object.
                                targetItem.AccountNrFromNavigation = _dbContext.Accounts.FirstOrDefault(x => x.Nr == transaction.AccountNrFrom);
                                targetItem.AccountNrTo = transaction.AccountNrTo;
                                targetItem.AccountNrToNavigation = _dbContext.Accounts.FirstOrDefault(x => x.Nr == transaction.AccountNrTo);
                                
                                targetItem.UserRoleId = transaction.UserRoleId;
                                // UserRoleId is not checked above; if no role matches, the id is
                                // still copied and this navigation becomes null.
                                targetItem.UserRole = _dbContext.AppUserRoles.FirstOrDefault(x => x.UserRoleId == transaction.UserRoleId);
                                targetItem.ActionTypeNr = transaction.ActionTypeNr;
                                targetItem.ActionTypeNrNavigation = _dbContext.ActionTypes.FirstOrDefault(x => x.Nr == transaction.ActionTypeNr);
                                return Result.Success;
                            },
                            error => Error.Failure("General.Failure", error.Description));
                    },
                    error => Task.FromResult<ErrorOr<Success>>(error));
            },
            error => Task.FromResult<ErrorOr<Success>>(error));
    }
}
