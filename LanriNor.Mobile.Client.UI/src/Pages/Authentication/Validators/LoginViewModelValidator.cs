/*
 * Validates a login model with FluentValidation, requiring a username and attaching a localized
 * error message; the password gets no rule here.
 */
using FluentValidation;
using Microsoft.Extensions.Localization;
using LanriNor.Mobile.Client.Domain.Localization;

namespace LanriNor.Mobile.Client.UI.Pages.Authentication.Validators;

public class LoginViewModelValidator : AbstractValidator<LoginViewModel>
{
    public LoginViewModelValidator(IStringLocalizer<Translations> locals)
    {
        // NotEmpty rejects null, empty and whitespace-only usernames, so a username of only spaces
        // also fails.
        RuleFor(x => x.Username)
            .NotEmpty()
            .WithMessage(locals[Translations.Login_Username_Required]);
   }
}
