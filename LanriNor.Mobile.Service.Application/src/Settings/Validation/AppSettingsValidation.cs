/*
 * Validator for AppSettings that always returns Success, so this section never fails validation at
 * start-up.
 */
using Microsoft.Extensions.Options;
using LanriNor.Mobile.Service.Domain.Settings;

namespace LanriNor.Mobile.Service.Application.Settings.Validation;

public class AppSettingsValidation : IValidateOptions<AppSettings>
{
    public ValidateOptionsResult Validate(string? name, AppSettings options)
    {
        return ValidateOptionsResult.Success;
    }
}
