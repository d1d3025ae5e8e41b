using ErrorOr;
using Microsoft.Data.SqlClient;
using Microsoft.Extensions.Logging;
using LanriNor.Mobile.Shared.Domain;
using ILogger = Microsoft.Extensions.Logging.ILogger;

namespace LanriNor.Mobile.Client.Starter.Utils;

/// <summary>
/// Provides utility methods for interacting with SQL Server databases, including checking for the existence of a
/// specific database using ADO.NET.
/// </summary>
/// <remarks>DbUtils is intended for scenarios where only basic database operations are required, and avoids
/// using higher-level ORM libraries such as Entity Framework. All methods assume that SQL Server is accessible via the
/// provided connection string and that the calling code has sufficient permissions to execute the required commands.
/// This class is suitable for use in both desktop and web applications that need to perform administrative or diagnostic
/// database tasks.</remarks>
internal static class DbUtils
{
    /// <summary>
    /// Gets or sets the logger instance used for logging messages and events related to database utilities.
    /// </summary>
    public static ILogger? Logger { get; set; } = null!;

    /// <summary>
    /// Checks whether a SQL Server database with the specified name exists on the server.
    /// </summary>
    /// <remarks>This method uses ADO.NET and does not rely on Entity Framework. It queries the
    /// master.dbo.sysdatabases view to determine database existence. The returned name is compared case-insensitively.
    /// Ensure that the connection string points to a valid SQL Server instance and that the credentials have permission
    /// to query system tables.</remarks>
    /// <param name="connectionString">The connection string to use for connecting to the SQL Server instance. The connection must allow access
    /// to the master database and have sufficient permissions to query system tables.</param>
    /// <param name="databaseName">The name of the database to check for existence. The comparison is not case-sensitive.</param>
    /// <returns>true if the specified database exists on the server; otherwise, false.</returns>
    public static ErrorOr<bool> CheckDatabaseExist(string connectionString, string databaseName) {
        // Use ADO.NET to check DB existence without referencing EF
        try {
            // The connection string picks the server; the query addresses master explicitly, so
            // the initial catalog does not matter as long as the login can read master.
            using var connection = new SqlConnection(connectionString);
            connection.Open();

            const string script = "SELECT name FROM master.dbo.sysdatabases WHERE name = @DatabaseName";
            using var cmd = new SqlCommand(script, connection);
            // The name is sent as a parameter rather than joined into the SQL text, so quotes or
            // brackets in it cannot change the query.
            cmd.Parameters.AddWithValue("@DatabaseName", databaseName);

            // ExecuteScalar returns null when no row matches, which the check below turns into
            // false rather than an error.
            object? result = cmd.ExecuteScalar();
            connection.Close();

            // The extra case-insensitive comparison guards against the server collation; for
            // example a request for "Sales" matches a stored name of "sales".
            return result != null && string.Equals(result.ToString(), databaseName, StringComparison.OrdinalIgnoreCase);
        } catch (Exception ex) {
            // Logger may be unset because it is a static property; logging is then skipped, but
            // the error is still returned.
            if (Logger?.IsEnabled(LogLevel.Error) == true) {
                Logger.LogError(ex, "Error checking database existence: {DatabaseName}", databaseName);
            }

            // Any failure, including a connection or permission failure, becomes an Unexpected
            // error value, so callers can tell "could not check" apart from "does not exist".
            return ex.ToErrorOrError<bool>(ErrorType.Unexpected);
        }
    }
}
