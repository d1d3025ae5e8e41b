// Stand-in for SQL Server (the server can't run here): "AppSettings:DbServer" = "sqlite:<folder>"
// puts every catalog on the SQLite file <folder>/<catalog>.db; any other server name keeps SQL Server.
using System.Data.Common;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;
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
        Action<SqlServerDbContextOptionsBuilder> sqlServerOptionsAction)
    {
        if (!Enabled) return builder.UseSqlServer(connectionString, sqlServerOptionsAction);
        // The SQL Server options are read for what applies to SQLite too: the migrations history table.
        var sqlServer = RelationalOptionsExtension.Extract(new DbContextOptionsBuilder().UseSqlServer(connectionString, sqlServerOptionsAction).Options);
        return builder.UseSqlite(new SqlServerStandInConnection(connectionString), contextOwnsConnection: true,
            sqlite => sqlite.MigrationsHistoryTable(sqlServer.MigrationsHistoryTableName ?? "__EFMigrationsHistory"));
    }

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

    private const string ModelMarker = "-- tables of the EF model";

    /// <summary>
    /// Creates what the database lacks of the context's EF model (no migrations exist to do it); a
    /// new database file gets the seed scripts too. A seed's part before the ModelMarker line runs
    /// before the model is built, since the model may read it. A NOT NULL column gets a default of
    /// its type, as the legacy databases have, so a seed names only the columns it needs.
    /// </summary>
    public static void EnsureCreated(string connectionString, Func<DbContext> context, params string[] seedFiles)
    {
        if (!Enabled) return;
        var file = new SqliteConnectionStringBuilder(connectionString).DataSource;
        var seeds = File.Exists(file) ? [] : seedFiles.Select(seed => File.ReadAllText(seed).Split(ModelMarker)).ToList();
        Directory.CreateDirectory(Path.GetDirectoryName(file)!);
        using var connection = new SqlServerStandInConnection(connectionString);
        connection.Open();
        foreach (var seed in seeds.Where(seed => seed.Length > 1)) Execute(connection, seed[0]);
        var script = Regex.Replace(context().Database.GenerateCreateScript(), @"CREATE (UNIQUE )?(TABLE|INDEX) """, @"CREATE $1$2 IF NOT EXISTS """);
        Execute(connection, Regex.Replace(script, @"(""\w+"" (\w+) NOT NULL)(?=,|\r?\n)", match => match.Groups[1].Value + match.Groups[2].Value switch
        {
            "TEXT" => " DEFAULT ''",
            "BLOB" => " DEFAULT x''",
            "datetime" => " DEFAULT '1900-01-01 00:00:00'",
            _ => " DEFAULT 0"
        }));
        // The seeds hold only the rows a user needs, not every lookup row these rows point to.
        Execute(connection, "PRAGMA foreign_keys = OFF");
        foreach (var seed in seeds) Execute(connection, seed[^1]);
        // The connection goes back to the pool: on again, as SQL Server keeps its keys (and cascades).
        Execute(connection, "PRAGMA foreign_keys = ON");
    }

    private static void Execute(SqliteConnection connection, string sql)
    {
        using var command = connection.CreateCommand();
        command.CommandText = sql;
        command.ExecuteNonQuery();
    }
}
