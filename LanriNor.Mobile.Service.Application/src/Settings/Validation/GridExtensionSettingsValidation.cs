/*
 * Collects every problem across all grid extension entries and their columns into one list, then
 * reports them as a single failure joined by "; ", so one start-up run shows every mistake.
 * Validate checks each entry's own fields, then passes the entry to ValidateColumns, which appends
 * to the same list.
 */
using Microsoft.Extensions.Options;
using LanriNor.Mobile.Service.Domain.Settings;

namespace LanriNor.Mobile.Service.Application.Settings.Validation;

/// <summary>
/// Validates the <c>GridExtensions</c> options section. Every entry must
/// have a non-empty grid id, a target table and a foreign key column, and
/// every column needs a name and a default title.
/// </summary>
public class GridExtensionSettingsValidation : IValidateOptions<GridExtensionSettings>
{
    private static void ValidateColumns(GridExtensionEntry entry, List<string> errors)
    {
        foreach (GridExtensionColumnConfig column in entry.Columns)
        {
            if (string.IsNullOrWhiteSpace(column.ColumnName))
            {
                // The message names only the grid id, since the column has no name to report.
                errors.Add($"GridExtensions[{entry.GridId}]: a column has an empty ColumnName");
            }

            if (string.IsNullOrWhiteSpace(column.Title.Default))
            {
                errors.Add($"GridExtensions[{entry.GridId}].{column.ColumnName}: title {nameof(column.Title.Default)} is required");
            }
        }
    }

    public ValidateOptionsResult Validate(string? name, GridExtensionSettings options)
    {
        var errors = new List<string>();
        foreach (GridExtensionEntry entry in options.Entries)
        {
            // An entry with an empty GridId still gets its other checks, so later messages show
            // empty brackets, for example "GridExtensions[]: TableName is required".
            if (string.IsNullOrWhiteSpace(entry.GridId))
            {
                errors.Add("GridExtensions: an entry has an empty GridId");
            }

            if (string.IsNullOrWhiteSpace(entry.TableName))
            {
                errors.Add($"GridExtensions[{entry.GridId}]: {nameof(entry.TableName)} is required");
            }

            if (string.IsNullOrWhiteSpace(entry.ForeignKeyColumn))
            {
                errors.Add($"GridExtensions[{entry.GridId}]: {nameof(entry.ForeignKeyColumn)} is required");
            }

            ValidateColumns(entry, errors);
        }

        // With no entries, or no problems, the list stays empty and the result is Success.
        return errors.Count > 0
            ? ValidateOptionsResult.Fail(string.Join("; ", errors))
            : ValidateOptionsResult.Success;
    }
}
