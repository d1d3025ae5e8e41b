// Stand-in for SQL Server (the server can't run here): a SQLite connection that accepts the T-SQL
// the code sends (TOP, [dbo]., N'' and + on it, ISNULL, LEN, FORMAT, DATEADD, DATEDIFF, GETDATE, OBJECT_ID guards).
using System.Globalization;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn;

public class SqlServerStandInConnection(string connectionString) : SqliteConnection(connectionString)
{
    private static readonly DateTime BaseDate = new(1900, 1, 1);

    public override void Open()
    {
        base.Open();
        CreateFunction("GETDATE", () => Text(DateTime.Now));
        CreateFunction("FORMAT", (object? value, string format) => value is null ? null : Format(value, format));
        CreateFunction("DATEADD", (string part, long number, object? date) => date is null ? null : Text(Add(part, number, ToDate(date))));
        CreateFunction("DATEDIFF", (string part, object? start, object? end) => start is null || end is null ? (long?)null : Diff(part, ToDate(start), ToDate(end)));
    }

    public override SqliteCommand CreateCommand()
    {
        using var template = base.CreateCommand();
        return new TSqlCommand { Connection = this, Transaction = template.Transaction, CommandTimeout = template.CommandTimeout };
    }

    private static string Text(DateTime date) => date.ToString("yyyy-MM-dd HH:mm:ss.FFFFFFF", CultureInfo.InvariantCulture);

    /// <summary>
    /// A date is stored as text; T-SQL also reads a number as days since 1900-01-01.
    /// </summary>
    private static DateTime ToDate(object value) => value is long or double
        ? BaseDate.AddDays(Convert.ToDouble(value, CultureInfo.InvariantCulture))
        : DateTime.Parse(Convert.ToString(value, CultureInfo.InvariantCulture)!, CultureInfo.InvariantCulture);

    private static string Format(object value, string format) => value is long or double
        ? Convert.ToDouble(value, CultureInfo.InvariantCulture).ToString(format, CultureInfo.InvariantCulture)
        : ToDate(value).ToString(format, CultureInfo.InvariantCulture);

    private static DateTime Add(string part, long number, DateTime date) => part.ToUpperInvariant() switch
    {
        "YEAR" or "YY" or "YYYY" => date.AddYears((int)number),
        "MONTH" or "MM" or "M" => date.AddMonths((int)number),
        "WEEK" or "WK" or "WW" => date.AddDays(7 * number),
        "HOUR" or "HH" => date.AddHours(number),
        "MINUTE" or "MI" or "N" => date.AddMinutes(number),
        "SECOND" or "SS" or "S" => date.AddSeconds(number),
        _ => date.AddDays(number)
    };

    /// <summary>
    /// Counts the boundaries crossed, as T-SQL does (DATEDIFF(MONTH, '01-31', '02-01') is 1).
    /// </summary>
    private static long Diff(string part, DateTime start, DateTime end) => part.ToUpperInvariant() switch
    {
        "YEAR" or "YY" or "YYYY" => end.Year - start.Year,
        "MONTH" or "MM" or "M" => (end.Year - start.Year) * 12L + end.Month - start.Month,
        "HOUR" or "HH" => (long)(end.Date - start.Date).TotalHours + end.Hour - start.Hour,
        "MINUTE" or "MI" or "N" => (long)(end - start).TotalMinutes,
        "SECOND" or "SS" or "S" => (long)(end - start).TotalSeconds,
        _ => (end.Date - start.Date).Days
    };

    private sealed class TSqlCommand : SqliteCommand
    {
        private static readonly Regex Guard = new(@"IF\s+OBJECT_ID\(\s*'([^']+)'\s*,\s*'U'\s*\)\s+IS\s+(NOT\s+)?NULL\s+BEGIN\s+RETURN;?\s+END", RegexOptions.IgnoreCase);

        public override string CommandText
        {
            get => base.CommandText;
            set => base.CommandText = TSql.ToSqlite(value);
        }

        /// <summary>
        /// A script's "IF OBJECT_ID(table) IS [NOT] NULL BEGIN RETURN END" guards are decided here,
        /// since SQLite has no control flow: the script runs without them unless one returns.
        /// </summary>
        public override int ExecuteNonQuery()
        {
            var guards = Guard.Matches(CommandText);
            foreach (Match guard in guards)
            {
                using var exists = new SqliteCommand("SELECT COUNT(*) FROM sqlite_master WHERE type = 'table' AND name = @name", Connection, Transaction);
                exists.Parameters.AddWithValue("@name", guard.Groups[1].Value.Replace("[", "").Replace("]", ""));
                if ((long)exists.ExecuteScalar()! > 0 == guard.Groups[2].Success) return 0;
            }
            if (guards.Count > 0) base.CommandText = Guard.Replace(CommandText, string.Empty);
            return base.ExecuteNonQuery();
        }
    }
}

/// <summary>
/// Rewrites the T-SQL forms SQLite lacks; SQLite already takes [bracket] names, CAST, NULLIF,
/// CONCAT and UPPER.
/// </summary>
public static class TSql
{
    private static readonly Regex DatePart = new(@"\b(DATEADD|DATEDIFF)\s*\(\s*([A-Za-z]+)\s*,", RegexOptions.IgnoreCase);
    private static readonly Regex Top = new(@"\bTOP\s*(\(\s*[^)]*\)|\d+|@\w+)\s*", RegexOptions.IgnoreCase);

    public static string ToSqlite(string? sql)
    {
        if (string.IsNullOrEmpty(sql)) return sql ?? string.Empty;
        sql = Regex.Replace(sql, @"\[dbo\]\.|\bdbo\.|\bSET\s+NOCOUNT\s+ON\s*;", string.Empty, RegexOptions.IgnoreCase);
        sql = Regex.Replace(sql, @"(?<=(?<![\w'])N'[^']*'\s*\)?)\s*\+|\+(?=\s*\(?\s*N')", " ||");
        sql = Regex.Replace(sql, @"(?<![\w'])N'", "'");
        sql = DatePart.Replace(sql, "$1('$2',");
        sql = Regex.Replace(sql, @"\bISNULL\s*\(", "IFNULL(", RegexOptions.IgnoreCase);
        sql = Regex.Replace(sql, @"\bLEN\s*\(", "LENGTH(", RegexOptions.IgnoreCase);
        for (var match = Top.Match(sql); match.Success; match = Top.Match(sql))
        {
            var end = EndOfSelect(sql, match.Index + match.Length);
            sql = sql[..match.Index] + sql[(match.Index + match.Length)..end] + " LIMIT " + match.Groups[1].Value + sql[end..];
        }
        return sql;
    }

    /// <summary>
    /// The end of the SELECT a TOP belongs to: the closing parenthesis of its subquery, a
    /// statement's semicolon, a UNION at the same depth, or the end of the text.
    /// </summary>
    private static int EndOfSelect(string sql, int start)
    {
        var depth = 0;
        for (var i = start; i < sql.Length; i++)
        {
            var c = sql[i];
            if (c == '\'') i = sql.IndexOf('\'', i + 1) is var q and >= 0 ? q : sql.Length;
            else if (c == '(') depth++;
            else if (c == ')' && depth-- == 0) return i;
            else if (depth == 0 && (c == ';' || string.Compare(sql, i, "UNION", 0, 5, StringComparison.OrdinalIgnoreCase) == 0)) return i;
        }
        return sql.Length;
    }
}
