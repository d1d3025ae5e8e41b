/*
 * Gives derived infrastructure classes wrappers that run a delegate and turn any exception it
 * throws into an ErrorOr error of the given type (Unexpected by default), after logging it at
 * Error level. TransactionContextAsync runs that async wrapper inside a database transaction and
 * commits or rolls back depending on whether the result holds a value or errors.
 */
using ErrorOr;

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.Extensions.Logging;

using System.Threading;

using LanriNor.Mobile.Shared.Domain;

namespace LanriNor.Mobile.Service.Infrastructure;

public abstract class InfrastructureBase(ILogger logger)
{
    protected readonly ILogger Logger = logger;

    protected async System.Threading.Tasks.Task<ErrorOr<TResult>> ErrorHandlerContextAsync<TResult>(System.Func<System.Threading.Tasks.Task<ErrorOr<TResult>>> func, ErrorType errorType = ErrorType.Unexpected)
    {
        try
        {
            return await func();
        }
        catch (System.Exception? ex)
        {
            if (Logger.IsEnabled(LogLevel.Error))
            {
                Logger.LogError(ex, "Error: {Message}", ex.Message);
            }

            // The exception is not rethrown, so callers only see an error result built from the
            // exception and errorType.
            return ex.ToErrorOrError<TResult>(errorType);
        }
    }

    protected ErrorOr<TResult> ErrorHandlerContext<TResult>(System.Func<ErrorOr<TResult>> func, ErrorType errorType = ErrorType.Unexpected)
    {
        try
        {
            return func();
        }
        catch (System.Exception? ex)
        {
            if (Logger.IsEnabled(LogLevel.Error))
            {
                Logger.LogError(ex, "Error: {Message}", ex.Message);
            }

            return ex.ToErrorOrError<TResult>(errorType);
        }
    }

    protected async System.Threading.Tasks.Task<ErrorOr<TResult>> TransactionContextAsync<TResult>(DbContext dbContext, System.Func<System.Threading.Tasks.Task<ErrorOr<TResult>>> func, CancellationToken cancellationToken, ErrorType errorType = ErrorType.Unexpected)
    {
        // Opening the transaction happens inside the execution strategy's delegate, so a retry
        // opens a new transaction. Exceptions from func are caught inside and never reach the
        // strategy.
        return await dbContext.Database.CreateExecutionStrategy().ExecuteAsync(async () =>
        {
            IDbContextTransaction transaction = await dbContext.Database.BeginTransactionAsync(cancellationToken);

            return await ErrorHandlerContextAsync(func, errorType)
                .ThenAsync(async result =>
                {
                    // This runs only when the result holds a value; error results skip it.
                    await transaction.CommitAsync(cancellationToken);
                    return result;
                })
                .ElseAsync(async errors =>
                {
                    // This covers errors that func returns and errors converted from exceptions,
                    // so either case is rolled back before the errors are passed on unchanged.
                    await transaction.RollbackAsync(cancellationToken);
                    return errors;
                });
        });
    }
}
