/*
 * Gives the authentication side its own IAuthApiHttpService type by deriving from ApiHttpService.
 * All behaviour comes from the base class, and the constructor passes the same five dependencies
 * to it unchanged.
 */
using Microsoft.Extensions.Logging;
using System.Net.Http;
using LanriNor.Mobile.Client.Application.Features;
using LanriNor.Mobile.Client.Infrastructure.Http;

namespace LanriNor.Mobile.Client.Infrastructure.Authentication;

internal sealed class AuthApiHttpService : ApiHttpService, IAuthApiHttpService
{
    public AuthApiHttpService(
        ILogger<AuthApiHttpService> logger,
        IHttpClientFactory httpClientFactory,
        IApiHttpServicePolicyProvider apiHttpServicePolicyProvider,
        IJwtTokenAuthenticationStateProvider jwtTokenAuthenticationStateProvider,
        IApplicationContext applicationContext)
        : base(logger, httpClientFactory, apiHttpServicePolicyProvider, jwtTokenAuthenticationStateProvider, applicationContext)
    {
    }
}
