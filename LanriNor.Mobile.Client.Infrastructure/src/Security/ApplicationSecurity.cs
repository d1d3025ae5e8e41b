/*
 * Answers permission checks against the application context's current user. When no user is set,
 * both checks return false whatever rights are passed.
 */
using LanriNor.Mobile.Client.Application.Features;
using LanriNor.Mobile.Shared.Domain.Models;

namespace LanriNor.Mobile.Client.Infrastructure.Security;

internal class ApplicationSecurity(IApplicationContext applicationContext) : IApplicationSecurity
{
    /// <inheritdoc />
    public bool AllOf(params WtRight[] rights)
    {
        // The null check comes first, so the user's own check only runs when a user exists.
        return applicationContext.CurrentUser != null && applicationContext.CurrentUser.AllOf(rights);
    }

    /// <inheritdoc />
    public bool OneOf(params WtRight[] rights)
    {
        return applicationContext.CurrentUser != null && applicationContext.CurrentUser.OneOf(rights);
    }
}
