using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using LanriNor.Mobile.Service.Infrastructure.Extensions;
using LanriNor.Mobile.Shared.Domain.Models;

namespace LanriNor.Mobile.Service.API.Features;

/// <summary>
/// Lets the request through only when the signed-in user's "Rights" claim holds every given right.
/// </summary>
[AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, AllowMultiple = true)]
public sealed class RightsAuthorizeAttribute(params WtRight[] rights) : Attribute, IAuthorizationFilter
{
    public void OnAuthorization(AuthorizationFilterContext context)
    {
        if (context.HttpContext.User.Identity?.IsAuthenticated != true)
        {
            context.Result = new ChallengeResult();
        }
        else if (!context.HttpContext.HasAllRights(rights))
        {
            context.Result = new ForbidResult();
        }
    }
}
