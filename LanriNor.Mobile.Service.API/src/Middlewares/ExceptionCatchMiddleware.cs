/*
 * Catches any exception thrown further down the pipeline, logs it through Serilog, and answers
 * with status 500 and the exception converted to an ErrorOr error as JSON. Just before the
 * response starts, a 401 for a login that is not a Windows login, on a path containing "/light",
 * becomes a redirect to the light login page.
 */
using ErrorOr;
using LanriNor.Mobile.Service.Infrastructure.Extensions;
using LanriNor.Mobile.Shared.Domain;

namespace LanriNor.Mobile.Service.API.Middlewares
{
    public class ExceptionCatchMiddleware(RequestDelegate next)
    {
        private readonly RequestDelegate _next = next;

        public async Task Invoke(HttpContext context)
        {
            try
            {
                context.Response.OnStarting(() =>
                {
                    if (context.Response.StatusCode == StatusCodes.Status401Unauthorized)
                    {
                        if (context.IsWindowsLogin() == false)
                        {
                            if (context.Request.Path.ToString().Contains("/light"))
                            {
                                // Redirect sets status 302 and the Location header, which replaces
                                // the 401 before it is sent.
                                context.Response.Redirect("/light/login");
                            }
                        }
                    }
                    return Task.CompletedTask;
                });
                await _next(context);
            }
            catch (Exception ex)
            {
                Serilog.Log.Error(ex, ex.Message);
                // Setting the status and writing the body only succeed if the response has not
                // started yet; after that, these calls throw.
                context.Response.StatusCode = StatusCodes.Status500InternalServerError;
                await context.Response.WriteAsJsonAsync(ex.ToErrorOrError(ErrorType.Unexpected));
            }
        }
    }
}
