/*
 * Requires a non-blank security key, issuer and audience and a lifetime of at least one day, then
 * reports all failures together.
 */
using Microsoft.Extensions.Options;
using LanriNor.Mobile.Service.Domain.Settings;

namespace LanriNor.Mobile.Service.Application.Settings.Validation;

public class TokenSettingsValidation : IValidateOptions<TokenSettings>
{
    public ValidateOptionsResult Validate(string? name, TokenSettings options)
    {
        var errors = new List<string>();

        if (string.IsNullOrWhiteSpace(options.SecurityKey))
        {
            errors.Add("SecurityKey is required");
        }

        if (string.IsNullOrWhiteSpace(options.Issuer))
        {
            errors.Add("Issuer is required");
        }

        if (string.IsNullOrWhiteSpace(options.Audience))
        {
            errors.Add("Audience is required");
        }

        // ExpireInDays of 0 or below fails; 1 is the smallest accepted value.
        if (options.ExpireInDays < 1)
        {
            errors.Add("ExpireInDays must be greater than 0");
        }

        // Messages are joined by ";" with no space, for example "Issuer is required;Audience is
        // required".
        return errors.Count > 0
            ? ValidateOptionsResult.Fail(string.Join(";", errors))
            : ValidateOptionsResult.Success;
    }
}
