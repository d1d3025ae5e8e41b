/*
 * Builds and runs a parameterised SELECT against a table named by the caller, and returns for each
 * row its integer foreign key plus the requested columns as a name-to-value map. Identifiers are
 * bracketed through EscapeIdentifier, each foreign key value gets its own numbered parameter, and
 * values other than common primitives are turned into text by ToPrimitive. Any exception while
 * connecting, querying or reading is logged and returned as a failure Error instead of being
 * thrown.
 */
using ErrorOr;
using SqlServerStandIn;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using System.Data;
using System.Data.Common;
using System.Text;
using LanriNor.Mobile.Service.Application.Http.GridExtension;
using LanriNor.Mobile.Service.Application.Repositories;

namespace LanriNor.Mobile.Service.Infrastructure.Persistence.Repositories;

/// <summary>
/// Repository for querying grid extension tables.
/// </summary>
internal class GridExtensionRepository : IGridExtensionRepository
{
    private readonly ILogger<GridExtensionRepository> _logger;
    private readonly string _connectionString;

    public GridExtensionRepository(
        ILogger<GridExtensionRepository> logger, [FromKeyedServices("WTData")] string connectionString)
    {
        _logger = logger;
        _connectionString = connectionString;
    }

    /// <inheritdoc/>
    public async Task<ErrorOr<IReadOnlyList<GridExtensionDataRowDto>>> GetExtensionDataAsync(
        string tableName,
        string foreignKeyColumn,
        IReadOnlyList<string> columnNames,
        IReadOnlyList<int> foreignKeyValues,
        CancellationToken cancellationToken = default)
    {
        // An empty key list returns an empty list without opening a connection, and it also keeps
        // the query from having an empty IN () list.
        if (foreignKeyValues.Count == 0)
        {
            return new List<GridExtensionDataRowDto>();
        }

        var columnsClause = new StringBuilder();
        // The foreign key column is always selected first, so each row's key can be read back even
        // when columnNames does not include it.
        columnsClause.Append($"[{EscapeIdentifier(foreignKeyColumn)}]");
        foreach (var column in columnNames)
        {
            columnsClause.Append($", [{EscapeIdentifier(column)}]");
        }

        // Placeholders are numbered by position; for example, three keys give "@p0, @p1, @p2",
        // which match the parameters added in the loop below.
        var inClause = string.Join(", ", foreignKeyValues.Select((_, i) => $"@p{i}"));
        var sql =
            $"SELECT {columnsClause}\n" +
            $"FROM [{EscapeIdentifier(tableName)}]\n" +
            $"WHERE [{EscapeIdentifier(foreignKeyColumn)}] IN ({inClause})";

        try
        {
            await using var connection = StandInDatabase.CreateConnection(_connectionString);
            await connection.OpenAsync(cancellationToken);

            await using var command = connection.CreateCommand();
            command.CommandText = sql;
            command.CommandType = CommandType.Text;

            for (var i = 0; i < foreignKeyValues.Count; i++)
            {
                command.Parameters.AddWithValue($"@p{i}", foreignKeyValues[i]);
            }

            await using var reader = await command.ExecuteReaderAsync(cancellationToken);
            var results = new List<GridExtensionDataRowDto>();

            while (await reader.ReadAsync(cancellationToken))
            {
                // A null or non-int key makes GetInt32 throw, and the catch below turns that into
                // a failure result.
                var fkValue = reader.GetInt32(reader.GetOrdinal(foreignKeyColumn));
                // The keys are the caller's column names as given, but lookups ignore case, so
                // names that differ only in case share one entry and the later one wins.
                var data = new Dictionary<string, object?>(StringComparer.OrdinalIgnoreCase);

                foreach (var columnName in columnNames)
                {
                    var ordinal = reader.GetOrdinal(columnName);
                    // DBNull becomes a plain null, so callers never receive DBNull values.
                    data[columnName] = await reader.IsDBNullAsync(ordinal, cancellationToken)
                        ? null
                        : ToPrimitive(reader.GetValue(ordinal));
                }

                results.Add(new GridExtensionDataRowDto
                {
                    ForeignKeyValue = fkValue,
                    Data = data,
                });
            }

            return results;
        }
        catch (Exception ex)
        {
            if (_logger.IsEnabled(LogLevel.Error))
            {
                _logger.LogError(ex, "Failed to query grid extension data from table '{TableName}'", tableName);
            }

            // The message carries both the table name and the exception text, so callers can
            // report the failure without the log.
            return Error.Failure(
                "GridExtension.QueryFailed",
                $"Failed to query extension table '{tableName}': {ex.Message}");
        }
    }

    /// <summary>
    /// Common primitive types pass through unchanged; anything else, such as a byte[] or TimeSpan,
    /// becomes its ToString text, or an empty string if that is null.
    /// </summary>
    private static object? ToPrimitive(object value) => value switch
    {
        bool or byte or short or int or long or float or double or decimal or DateTime or DateTimeOffset or Guid or string
            => value,
        _ => value.ToString() ?? string.Empty,
    };

    /// <summary>
    /// Doubling each closing bracket keeps the name inside one bracketed identifier; for example,
    /// a]b becomes a]]b, which is written as [a]]b].
    /// </summary>
    private static string EscapeIdentifier(string identifier)
        => identifier.Replace("]", "]]");
}
