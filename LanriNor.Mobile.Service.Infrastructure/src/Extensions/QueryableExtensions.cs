/*
 * Wraps EF Core's first-or-default and single-or-default queries so that a miss or an ambiguous
 * match comes back as an ErrorOr error instead of null or an exception. The error code starts with
 * the calling method's name, taken by CallerMemberName.
 */
using System.Linq.Expressions;
using System.Runtime.CompilerServices;

namespace LanriNor.Mobile.Service.Infrastructure.Extensions;

public static class QueryableExtensions
{
    public static async Task<ErrorOr<T>> FirstOrErrorAsync<T>(this IQueryable<T> query,
                                                              Expression<Func<T, bool>> predicate,
                                                              CancellationToken cancellationToken = default,
                                                              [CallerMemberName] string callerName = "")
    {
        var item = await query.FirstOrDefaultAsync(predicate, cancellationToken);
        // Called from GetAsync for a Part, a miss gives the code "GetAsync.NotFound" and the text
        // "Part not found".
        return item is null ? Error.NotFound($"{callerName}.NotFound", $"{typeof(T).Name} not found") : item;
    }

    public static async Task<ErrorOr<T>> SingleOrErrorAsync<T>(this IQueryable<T> query,
                                                               Expression<Func<T, bool>> predicate,
                                                               CancellationToken cancellationToken = default,
                                                               [CallerMemberName] string callerName = "")
    {
        try
        {
            // SingleOrDefaultAsync throws InvalidOperationException when more than one row matches
            // the predicate.
            var item = await query.SingleOrDefaultAsync(predicate, cancellationToken);
            return item is null ? Error.NotFound($"{callerName}.NotFound", $"{typeof(T).Name} not found") : item;
        }
        catch (InvalidOperationException ex)
        {
            // Two or more matches become a Conflict error carrying the exception's message, for
            // example "GetAsync.Conflict"; other exceptions still propagate.
            return Error.Conflict($"{callerName}.Conflict", ex.Message);
        }
    }
}
