/*
 * Validator for UserFolders that always returns Success, so the section passes start-up validation
 * whatever it holds.
 */
using Microsoft.Extensions.Options;
using LanriNor.Mobile.Shared.Settings;

namespace LanriNor.Mobile.Service.Application.Settings.Validation;

public class UserFoldersValidation : IValidateOptions<UserFolders>
{
    public ValidateOptionsResult Validate(string? name, UserFolders options)
    {
        return ValidateOptionsResult.Success;
    }
}
