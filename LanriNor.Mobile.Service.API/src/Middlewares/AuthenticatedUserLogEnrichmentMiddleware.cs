using System.Security.Claims;
using Serilog.Context;

namespace LanriNor.Mobile.Service.API.Middlewares;

/// <summary>
/// Adds the signed-in user's id and name to every log event of the request.
/// </summary>
public class AuthenticatedUserLogEnrichmentMiddleware(RequestDelegate next)
{
    public async Task Invoke(HttpContext context)
    {
        if (context.User.Identity?.IsAuthenticated != true)
        {
            await next(context);
            return;
        }

        using (LogContext.PushProperty("UserId", context.User.FindFirstValue(ClaimTypes.NameIdentifier)))
        using (LogContext.PushProperty("UserName", context.User.Identity.Name))
        {
            await next(context);
        }
    }
}
