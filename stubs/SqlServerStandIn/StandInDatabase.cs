// Stand-in for SQL Server (the server can't run here): "AppSettings:DbServer" = "sqlite:<folder>"
// puts every catalog on the SQLite file <folder>/<catalog>.db; any other server name keeps SQL Server.
using System.Data.Common;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;

namespace SqlServerStandIn;

public static class StandInDatabase
{
    private const string Prefix = "sqlite:";

    public static bool Enabled { get; private set; }

    public static bool TryGetConnectionString(string? dbServer, string catalog, out string connectionString)
    {
        Enabled = dbServer?.StartsWith(Prefix, StringComparison.OrdinalIgnoreCase) == true;
        connectionString = Enabled ? $"Data Source={Path.Combine(Path.GetFullPath(dbServer![Prefix.Length..]), catalog + ".db")}" : string.Empty;
        return Enabled;
    }

    public static DbContextOptionsBuilder UseSqlServerOrStandIn(this DbContextOptionsBuilder builder, string connectionString,
        Action<SqlServerDbContextOptionsBuilder> sqlServerOptionsAction) => Enabled
        ? builder.UseSqlite(new SqlServerStandInConnection(connectionString), contextOwnsConnection: true)
        : builder.UseSqlServer(connectionString, sqlServerOptionsAction);

    public static DbConnection CreateConnection(string connectionString) =>
        Enabled ? new SqlServerStandInConnection(connectionString) : new SqlConnection(connectionString);

    public static DbParameter AddWithValue(this DbParameterCollection parameters, string name, object? value)
    {
        var parameter = parameters switch
        {
            SqlParameterCollection sql => (DbParameter)sql.AddWithValue(name, value),
            Microsoft.Data.Sqlite.SqliteParameterCollection sqlite => sqlite.AddWithValue(name, value),
            _ => throw new NotSupportedException(parameters.GetType().Name)
        };
        return parameter;
    }

    /// <summary>
    /// Creates the tables of each context from its EF model when its database file has none (no
    /// migrations exist to do it).
    /// </summary>
    public static void EnsureCreated(params DbContext[] contexts)
    {
        if (!Enabled) return;
        foreach (var context in contexts)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(context.Database.GetDbConnection().DataSource)!);
            context.Database.EnsureCreated();
        }
    }
}
