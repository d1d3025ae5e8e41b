using Microsoft.Extensions.Options;
using LanriNor.Mobile.Service.Domain.Settings;

namespace LanriNor.Mobile.Service.Application.Settings.Validation;

/// <summary>
/// Validates the <c>GridFilters</c> options section. Every entry must
/// have a non-empty grid id and a positive context number, and every
/// mapping needs a non-empty <see cref="GridFilterColumnMapping.DxColumnName"/>.
/// </summary>
public class GridFilterSettingsValidation : IValidateOptions<GridFilterSettings>
{
    /// <summary>
    /// Checks each entry and joins all errors with "; "; with no entries the result is success.
    /// </summary>
    public ValidateOptionsResult Validate(string? name, GridFilterSettings options)
    {
        var errors = new List<string>();
        foreach (GridFilterEntry entry in options.Entries)
        {
            if (string.IsNullOrWhiteSpace(entry.GridId))
            {
                errors.Add("GridFilters: an entry has an empty GridId");
            }

            // Zero and negative contexts are rejected; an unset value binds as 0 and fails here.
            if (entry.Context <= 0)
            {
                errors.Add($"GridFilters[{entry.GridId}]: {nameof(entry.Context)} must be a positive integer");
            }

            foreach (GridFilterColumnMapping mapping in entry.Mappings.Where(m => string.IsNullOrWhiteSpace(m.DxColumnName)))
            {
                errors.Add($"GridFilters[{entry.GridId}]: a mapping has an empty DxColumnName");
            }
        }

        return errors.Count > 0
            ? ValidateOptionsResult.Fail(string.Join("; ", errors))
            : ValidateOptionsResult.Success;
    }
}
