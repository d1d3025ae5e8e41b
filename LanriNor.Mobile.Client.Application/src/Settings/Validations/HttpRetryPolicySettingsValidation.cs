/*
 * Checks retry settings and collects every failure instead of stopping at the first, then reports
 * them all as one semicolon-joined message.
 */
using Microsoft.Extensions.Options;
using System.Collections.Generic;
using System.Linq;
using LanriNor.Mobile.Client.Domain.Settings;

namespace LanriNor.Mobile.Client.Application.Settings.Validations;

public class HttpRetryPolicySettingsValidation : IValidateOptions<HttpRetryPolicySettings>
{
    public ValidateOptionsResult Validate(string? name, HttpRetryPolicySettings options)
    {
        var validations = new List<string>();

        // Zero passes for both values. For example, RetryCount -1 with WaitInMilliSecs -5 fails
        // with two messages joined by ";".
        if (options.RetryCount < 0)
            validations.Add($"{nameof(HttpRetryPolicySettings.RetryCount)} must be greater than or equal to 0.");

        if (options.WaitInMilliSecs < 0)
            validations.Add($"{nameof(HttpRetryPolicySettings.WaitInMilliSecs)} must be greater than or equal to 0.");

        return validations.Any()
            ? ValidateOptionsResult.Fail(string.Join(";", validations))
            : ValidateOptionsResult.Success;
    }
}
