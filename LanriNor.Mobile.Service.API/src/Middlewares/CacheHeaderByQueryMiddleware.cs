/*
 * Adds a public Cache-Control header to successful responses whose query string carries
 * SysConsts.CacheKey or SysConsts.CacheDurationKey. The header is set in an OnStarting callback,
 * registered before the next middleware runs, because headers can only change until the response
 * starts.
 */
using Microsoft.Net.Http.Headers;
using LanriNor.Mobile.Shared;

namespace LanriNor.Mobile.Service.API.Middlewares
{
    public class CacheHeaderByQueryMiddleware(RequestDelegate next)
    {
        private readonly RequestDelegate _next = next;

        public async Task Invoke(HttpContext context)
        {
            context.Response.OnStarting(() =>
            {
                // Responses with status 400 or higher are left without a caching header.
                if (context.Response.StatusCode >= 400)
                {
                    return Task.CompletedTask;
                }

                if (context.Request.Query.ContainsKey(SysConsts.CacheKey) == false && context.Request.Query.ContainsKey(SysConsts.CacheDurationKey) == false)
                {
                    return Task.CompletedTask;
                }

                int duration = SysConsts.DefaultCacheDuration;
                // Only a positive integer overrides the default. A duration value of 30 gives
                // "public,max-age=30", while 0, -5 or non-numeric text keep
                // SysConsts.DefaultCacheDuration.
                if (context.Request.Query.TryGetValue(SysConsts.CacheDurationKey, out var val) && int.TryParse(val, out int durationInSec))
                {
                    if (durationInSec > 0)
                    {
                        duration = durationInSec;
                    }
                }
                context.Response.Headers[HeaderNames.CacheControl] = $"public,max-age={duration}";
                return Task.CompletedTask;
            });

            await _next(context);
        }
    }
}
