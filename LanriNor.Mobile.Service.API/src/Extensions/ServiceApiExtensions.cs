/*
 * Registers this service's dependency-injection setup and one pipeline step as extension methods.
 * AddServiceDefaults chains correlation ids, localization, problem details and lowercase routes,
 * then calls the private AddSystemDefaults. That method sets up MVC with JSON and OData, Razor
 * Pages, CORS, compression, caching and SignalR. Through AddSystemAuthentication it also adds a
 * "Mixed" policy scheme that sends each request to Windows Negotiate, cookie or JWT bearer
 * handling. The other internal methods cover notifications, health checks, Swagger, API versioning
 * and log enrichment; each returns its argument so calls can be chained.
 */
using Asp.Versioning;
using CorrelationId.DependencyInjection;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Authentication.Cookies;
using Microsoft.AspNetCore.Authentication.JwtBearer;
using Microsoft.AspNetCore.Authentication.Negotiate;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Cors.Infrastructure;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.OData;
using Microsoft.AspNetCore.ResponseCaching;
using Microsoft.AspNetCore.ResponseCompression;
using Microsoft.AspNetCore.Routing;
using Microsoft.AspNetCore.SignalR;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Diagnostics.HealthChecks;
using Microsoft.Extensions.Primitives;
using Microsoft.IdentityModel.Tokens;
using System;
using System.Linq;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json.Serialization;
using System.Text.Unicode;
using System.Threading.Tasks;
using LanriNor.Mobile.Service.API.Features;
using LanriNor.Mobile.Service.API.Middlewares;
using LanriNor.Mobile.Service.Application.Notifications;
using LanriNor.Mobile.Service.Domain.Settings;
using LanriNor.Mobile.Service.Infrastructure.Extensions;
using LanriNor.Mobile.Service.Infrastructure.Notifications;
using LanriNor.Mobile.Service.Infrastructure.Persistence;
using LanriNor.Mobile.Shared.Infrastructure;

namespace LanriNor.Mobile.Service.API.Extensions;

internal static class ServiceApiExtensions
{
    internal static IServiceCollection AddServiceDefaults(this IServiceCollection services,
        IConfigurationManager configuration)
    {
        return services
            .AddDefaultCorrelationId(x =>
            {
                // Puts the request's correlation id into the logging scope, so every log entry
                // written during the request carries it.
                x.AddToLoggingScope = true;
            })
            .AddLocalization()
            .AddProblemDetails().Configure<RouteOptions>(options =>
            {
                // Affects only URLs generated by routing, not how incoming paths are matched.
                options.LowercaseUrls = true;
            })
            .AddSystemDefaults(configuration)
            .AddHttpContextAccessor();
    }

    private static IServiceCollection AddSystemDefaults(this IServiceCollection services,
        IConfigurationManager configuration)
    {
        services.AddControllersWithViews()
            .AddJsonOptions(options =>
            {
                options.JsonSerializerOptions.Encoder =
                    JavaScriptEncoder.Create(UnicodeRanges.All);
                options.JsonSerializerOptions.MaxDepth = 200;
                // A repeated reference is written as null instead of throwing, so entity graphs
                // with back-references still serialize.
                options.JsonSerializerOptions.ReferenceHandler = ReferenceHandler.IgnoreCycles;
                options.JsonSerializerOptions.DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull;
                options.JsonSerializerOptions.PropertyNameCaseInsensitive = true;
            })
            .AddMvcOptions(options =>
            {
                // Appended after the built-in formatters, so MVC tries those first for each
                // request body and reaches this one only when none of them accepts the content
                // type.
                options.InputFormatters.Add(new BinaryInputFormatter());
            })
            .AddOData(opt =>
                opt.EnableQueryFeatures());


        services.AddRazorPages();
        services.AddMemoryCache();
        services.AddSystemAuthentication(configuration);
        services.AddCors(options =>
        {
            options.AddDefaultPolicy(policy =>
            {
                // The client is served from this service's own origin; other sites get credentialed
                // access only when listed in AppSettings:TrustedOrigins.
                policy.WithOrigins(configuration.GetSection("AppSettings:TrustedOrigins").Get<string[]>() ?? [])
                    .AllowAnyHeader()
                    .AllowAnyMethod()
                    .AllowCredentials()
                    .WithExposedHeaders("Content-Disposition");
            });
        });
        services.AddResponseCompression(options =>
        {
            // This list replaces the default MIME type list rather than extending it; any type not
            // listed here is sent uncompressed.
            options.MimeTypes = new[]
            {
                "text/plain",
                "text/css",
                "text/javascript",
                "text/html",
                "text/xml",
                "application/json"
            };
        });
        services.AddResponseCaching(o =>
        {
            // With this setting, /api/Items and /api/items are cached as separate entries.
            o.UseCaseSensitivePaths = true;
        });
        services.AddSignalR(options =>
        {
            // 10 * 1024 * 1024 = 10,485,760 bytes is the largest single message a hub accepts from
            // a client.
            options.MaximumReceiveMessageSize = 10 * 1024 * 1024; // 10MB
        });
        return services;
    }

    internal static IServiceCollection AddNotificationService(this IServiceCollection services)
    {
        // SignalR asks this provider which user id a connection belongs to; user-targeted hub
        // sends depend on it.
        services.AddSingleton<IUserIdProvider, AppUserIdProvider>();
        // The registry is a singleton kept in process memory, so every request in this process
        // shares it.
        services.AddSingleton<IWasmUsersConnectionRegistry, InMemoryWasmUsersConnectionRegistry>();
        return services;
    }

    private static IServiceCollection AddSystemAuthentication(this IServiceCollection services,
        IConfigurationManager configuration)
    {
        // The same name serves as every default scheme and as the policy scheme added below, so
        // each authenticate, challenge, sign-in and sign-out goes through its selector.
        var authenPolicy = "Mixed";
        var jwtTokenSettings = configuration.GetSection(TokenSettings.ConfigurationSectionName)
            .Get<TokenSettings>();
        services.AddAuthentication(options =>
            {
                options.DefaultChallengeScheme = authenPolicy;
                options.DefaultScheme = authenPolicy;
                options.DefaultSignInScheme = authenPolicy;
                options.DefaultSignOutScheme = authenPolicy;
            })
            .AddNegotiate().AddCookie("Cookies", options =>
            {
                options.Cookie.Name = "LanriNor.Mobile.Cookie";
                options.LoginPath = "/api/login/redirect";
                options.LogoutPath = "/api/logout";
                options.AccessDeniedPath = "/api/permissions/accessdenied";
            }).AddJwtBearer("Bearer", options =>
            {
                options.IncludeErrorDetails = true;
                // The audience is not checked even though ValidAudience is set. ClockSkew of zero
                // rejects a token at its exact expiry, without the usual tolerance. The signing
                // key is the configured SecurityKey after AES decryption, with "WTM_JWT_"
                // prefixed, as UTF-8 bytes.
                options.TokenValidationParameters = new TokenValidationParameters
                {
                    ValidateActor = false,
                    ValidateAudience = false,
                    ValidateLifetime = true,
                    ValidateIssuerSigningKey = true,
                    ValidateIssuer = true,
                    ValidIssuer = jwtTokenSettings.Issuer,
                    ValidAudience = jwtTokenSettings.Audience,
                    IssuerSigningKey = new SymmetricSecurityKey(
                        Encoding.UTF8.GetBytes("WTM_JWT_" + AesCryptography.AesDecrypt("<aes-passphrase>",
                            jwtTokenSettings.SecurityKey))),

                    ClockSkew = TimeSpan.Zero
                };

                // allow authn with token
                options.Events = new JwtBearerEvents
                {
                    OnMessageReceived = context =>
                    {
                        // The query string is checked first because browser WebSocket and SSE
                        // connections cannot set an Authorization header. When the query has no
                        // token, GetBearerToken is used instead.
                        string? accessToken = context.Request.Query["access_token"].FirstOrDefault();
                        if (string.IsNullOrEmpty(accessToken))
                        {
                            accessToken = context.Request.GetBearerToken();
                        }

                        var path = context.HttpContext.Request.Path;
                        // A token is assigned only for hub paths. Elsewhere context.Token stays
                        // null, and the handler reads the Authorization header itself as usual.
                        if (!string.IsNullOrWhiteSpace(accessToken) &&
                            path.StartsWithSegments("/hubs/notifications"))
                        {
                            context.Token = accessToken;
                        }

                        return Task.CompletedTask;
                    }
                };
            }).AddPolicyScheme(authenPolicy, authenPolicy, options =>
            {
                // Checks run in this order: the hub path with a bearer token, then Windows login,
                // then a bearer header, then cookies. Examples:
                // /hubs/notifications/negotiate?access_token=abc resolves to Bearer. /api/orders
                // with only a cookie resolves to Cookies.
                options.ForwardDefaultSelector = context =>
                {
                    // For SignalR negotiate/connect, prefer Bearer support in addition to Cookie/Windows.
                    if (context.Request.Path.StartsWithSegments("/hubs/notifications"))
                    {
                        var authorizationHeader = context.Request.Headers["Authorization"].ToString();
                        if (!string.IsNullOrWhiteSpace(authorizationHeader) &&
                            authorizationHeader.StartsWith("Bearer", StringComparison.OrdinalIgnoreCase))
                        {
                            return "Bearer";
                        }

                        var accessToken = context.Request.Query["access_token"].FirstOrDefault();
                        if (!string.IsNullOrWhiteSpace(accessToken))
                        {
                            return "Bearer";
                        }
                    }

                    // This check comes before the header check, so a request IsWindowsLogin
                    // accepts uses Negotiate even when it also carries a bearer header.
                    if (context.IsWindowsLogin())
                        return NegotiateDefaults.AuthenticationScheme;
                    var authorization = context.Request.Headers["Authorization"].ToString();
                    if (!string.IsNullOrWhiteSpace(authorization) &&
                        authorization.StartsWith("Bearer", StringComparison.OrdinalIgnoreCase))
                    {
                        return JwtBearerDefaults.AuthenticationScheme;
                    }

                    // "Cookies" and "Bearer" are the values of these default constants, so they
                    // match the scheme names registered above.
                    return CookieAuthenticationDefaults.AuthenticationScheme;
                };
            });
        services.AddAuthorization();
        return services;
    }

    internal static IServiceCollection AddSystemHealthChecks(this IServiceCollection services)
    {
        // The two context checks test database connectivity. The "self" check always reports
        // Healthy without touching any database, and its "live" tag lets a liveness endpoint
        // filter to it alone.
        services.AddHealthChecks()
            .AddDbContextCheck<WTDataDbContext>()
            .AddDbContextCheck<WTRmpDbContext>()
            .AddCheck("self", () => HealthCheckResult.Healthy(),
                new[] { "live" });

        return services;
    }

    internal static IServiceCollection AddSystemSwagger(this IServiceCollection services)
    {
        return services.ConfigureOptions<RmpApiSwaggerConfiguration>()
            .AddSwaggerConfiguration();
    }

    internal static IServiceCollection AddSystemApiVersioning(this IServiceCollection services)
    {
        services.AddApiVersioning(options =>
            {
                // Requests that specify no API version are treated as version 1.0.
                options.DefaultApiVersion = new ApiVersion(1, 0);
                options.AssumeDefaultVersionWhenUnspecified = true;
            })
            .AddApiExplorer(options =>
            {
                // Explorer groups are named "v" plus the version, for example v1 for 1.0.
                // FormatGroupName keeps an explicit controller group name unchanged, and
                // SubstituteApiVersionInUrl fills the version route parameter in documented URLs.
                options.GroupNameFormat = "'v'VVV";
                options.FormatGroupName = (group, version) => group;
                options.SubstituteApiVersionInUrl = true;
            });

        return services;
    }

    internal static IApplicationBuilder UseLogEnrichmentAfterAuthentication(this IApplicationBuilder app)
    {
        // This must come after UseAuthentication in the pipeline, because HttpContext.User is only
        // filled in once authentication has run.
        app.UseMiddleware<AuthenticatedUserLogEnrichmentMiddleware>();

        return app;
    }
}
