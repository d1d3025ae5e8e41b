// Stand-in for EntityFrameworkCore.Exceptions.SqlServer (not served): UseExceptionProcessor turns SQL Server errors on save into typed exceptions.
using EntityFrameworkCore.Exceptions;
using EntityFrameworkCore.Exceptions.SqlServer;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Diagnostics;

namespace EntityFrameworkCore.Exceptions
{
    public class UniqueConstraintException(string message, Exception inner) : DbUpdateException(message, inner);
    public class CannotInsertNullException(string message, Exception inner) : DbUpdateException(message, inner);
    public class MaxLengthExceededException(string message, Exception inner) : DbUpdateException(message, inner);
    public class ReferenceConstraintException(string message, Exception inner) : DbUpdateException(message, inner);
}

namespace EntityFrameworkCore.Exceptions.SqlServer
{
    public sealed class SqlServerExceptionProcessorInterceptor : SaveChangesInterceptor
    {
        public override void SaveChangesFailed(DbContextErrorEventData eventData) => Translate(eventData.Exception);

        public override Task SaveChangesFailedAsync(DbContextErrorEventData eventData, CancellationToken cancellationToken = default)
        {
            Translate(eventData.Exception);
            return Task.CompletedTask;
        }

        private static void Translate(Exception exception)
        {
            if (exception is not DbUpdateException { InnerException: SqlException sql }) return;
            // Only these four kinds are mapped. Any other SQL Server error number leaves the
            // original DbUpdateException in place, including numeric overflow, which the library
            // turns into an exception type of its own.
            Exception? typed = sql.Number switch
            {
                2601 or 2627 => new UniqueConstraintException("Unique constraint violation", sql),
                515 => new CannotInsertNullException("Cannot insert null", sql),
                2628 or 8152 => new MaxLengthExceededException("Maximum length exceeded", sql),
                547 => new ReferenceConstraintException("Reference constraint violation", sql),
                _ => null
            };
            if (typed != null) throw typed;
        }
    }
}

namespace EntityFramework.Exceptions.SqlServer
{
    public static class ExceptionProcessorExtensions
    {
        public static DbContextOptionsBuilder UseExceptionProcessor(this DbContextOptionsBuilder builder) =>
            builder.AddInterceptors(new SqlServerExceptionProcessorInterceptor());
    }
}
