/*
 * Tests the client's HTTP and sign-in services through the container that AddInfrastructure
 * builds. Wire routes the named "mobile-api" HttpClient to a ServerHandler, which records every
 * request and answers it through a delegate, so the tests can check URLs, headers, bodies and the
 * number of attempts. Browser local storage is bUnit's JS interop, which records calls and returns
 * only what a test sets up. The checks cover how error responses become ErrorOr errors, retries,
 * login, bearer headers, logout, JWT parsing and restoring a token after a reload.
 */
using System.Net;
using System.Security.Claims;
using System.Text;
using Bunit;
using ErrorOr;
using LanriNor.Mobile.Client.Application.Features;
using LanriNor.Mobile.Client.Application.Features.RemoteApis;
using LanriNor.Mobile.Client.Application.Http.Process;
using LanriNor.Mobile.Client.Infrastructure;
using LanriNor.Mobile.Client.Infrastructure.Authentication;
using LanriNor.Mobile.Client.Infrastructure.Http;
using LanriNor.Mobile.Client.Infrastructure.Services;
using LanriNor.Mobile.Shared.Domain.Dtos.Reporting;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace LanriNor.Mobile.Client.Tests;

public class ClientInfrastructureTests
{
    private sealed class ServerHandler(Func<HttpRequestMessage, HttpResponseMessage> respond) : HttpMessageHandler
    {
        public List<HttpRequestMessage> Requests { get; } = new();

        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            // Requests are kept in the order sent, so index 0 is the first call. If the delegate
            // throws, the exception leaves SendAsync before any Task is returned.
            Requests.Add(request);
            return Task.FromResult(respond(request));
        }
    }

    /// <summary>The client's services over the handler; the browser's JS (local storage) is bUnit's, loose unless given.</summary>
    private static IServiceProvider Wire(ServerHandler handler, BunitJSInterop? browser = null)
    {
        // One retry with a 1 ms wait: a retried status costs 2 requests and the tests stay fast.
        var configuration = new ConfigurationBuilder().AddInMemoryCollection(new Dictionary<string, string?>
        {
            ["HttpRetryPolicySettings:RetryCount"] = "1",
            ["HttpRetryPolicySettings:WaitInMilliSecs"] = "1",
        }).Build();
        var services = new ServiceCollection().AddLogging();
        // Loose mode answers any JS call that was not set up with a default result; for getItem
        // that means no stored token.
        services.AddSingleton((browser ?? new BunitJSInterop { Mode = JSRuntimeMode.Loose }).JSRuntime);
        services.AddScoped<IApplicationContext>(_ => new ApplicationContext { IsWasm = true, BaseUrl = "http://api/" });
        services.AddInfrastructure(configuration, isWasm: false);
        services.AddHttpClient("mobile-api", c => c.BaseAddress = new Uri("http://api/")).ConfigurePrimaryHttpMessageHandler(() => handler);
        // Resolving from a scope makes each scoped service, such as IApplicationContext, one
        // instance per Wire call, so a test sees the same one its services changed.
        return services.BuildServiceProvider().CreateScope().ServiceProvider;
    }

    /// <summary>
    /// The header is fixed and the payload is base64url without padding. The signature is not real,
    /// so the tests expect the client to read the payload without verifying it.
    /// </summary>
    private static string Jwt(string payloadJson) =>
        "eyJhbGciOiJIUzI1NiJ9." + Convert.ToBase64String(Encoding.UTF8.GetBytes(payloadJson)).TrimEnd('=').Replace('+', '-').Replace('/', '_') + ".sig";

    /// <summary>
    /// The claim names are the .NET ClaimTypes URIs. The role claim is an array of two, and exp is
    /// the Unix time the expiry assertion below expects.
    /// </summary>
    private static readonly string Token = Jwt(
        "{\"http://schemas.xmlsoap.org/ws/2005/05/identity/claims/nameidentifier\":\"1\",\"http://schemas.xmlsoap.org/ws/2005/05/identity/claims/name\":\"Admin\"," +
        "\"http://schemas.microsoft.com/ws/2008/06/identity/claims/role\":[\"admins\",\"users\"],\"Rights\":\"1,2\",\"exp\":1893456000}");

    [Theory]
    [InlineData(HttpStatusCode.NotFound, ErrorType.NotFound, 1)]
    [InlineData(HttpStatusCode.BadRequest, ErrorType.Validation, 1)]
    [InlineData(HttpStatusCode.Conflict, ErrorType.Conflict, 1)]
    [InlineData(HttpStatusCode.InternalServerError, ErrorType.Failure, 2)]
    public async Task ApiHttpService_TurnsErrorResponsesIntoErrors_RetryingOnlyTransientOnes(HttpStatusCode status, ErrorType expected, int attempts)
    {
        var handler = new ServerHandler(_ => new HttpResponseMessage(status) { Content = new StringContent("why") });
        var api = Wire(handler).GetRequiredService<IApiHttpService>();

        var result = await api.GetAsync<int[]>(new Uri("api/wt/v1/Sites", UriKind.Relative));

        Assert.Equal(expected, result.FirstError.Type);
        Assert.Equal("why", result.FirstError.Description);
        Assert.Equal(attempts, handler.Requests.Count);
    }

    [Fact]
    public async Task ApiHttpService_ReturnsUnreachableServerAsUnexpectedError_AndDeserializesSuccess()
    {
        // Any path ending in "down" throws as an unreachable server would. Other paths answer with
        // a JSON array of two numbers.
        var handler = new ServerHandler(r => r.RequestUri!.AbsolutePath.EndsWith("down")
            ? throw new HttpRequestException("refused")
            : new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent("[1,2]") });
        var api = Wire(handler).GetRequiredService<IApiHttpService>();

        var down = await api.DeleteAsync(new Uri("api/down", UriKind.Relative));
        var ok = await api.GetAsync<int[]>(new Uri("api/up", UriKind.Relative));

        Assert.Equal(ErrorType.Unexpected, down.FirstError.Type);
        Assert.Equal(new[] { 1, 2 }, ok.Value);
    }

    [Fact]
    public async Task Login_PostsTheFormToApiToken_ThenSendsTheTokenAsBearer_AndLogoutForgetsIt()
    {
        var handler = new ServerHandler(r => new HttpResponseMessage(HttpStatusCode.OK)
        {
            Content = new StringContent(r.RequestUri!.AbsolutePath == "/api/token" ? Token : "[]"),
        });
        var provider = Wire(handler);
        var auth = provider.GetRequiredService<IAuthenticationService>();

        var parsed = await auth.AuthenticateUserAsync("Admin", "pw");
        await provider.GetRequiredService<IApiHttpService>().GetAsync<int[]>(new Uri("api/wt/v1/Sites", UriKind.Relative));

        // Requests[0] is the login and Requests[1] the GET that follows it.
        var login = handler.Requests[0];
        Assert.Equal("http://api/api/token?useBadRequest=true", login.RequestUri!.ToString());
        var form = await login.Content!.ReadAsStringAsync();
        Assert.Contains("name=Username", form);
        Assert.Contains("pw", form);
        Assert.Equal(Token, parsed.AccessToken);
        Assert.Equal("Bearer", handler.Requests[1].Headers.Authorization!.Scheme);
        // The user name comes from the token's name claim.
        Assert.Equal("Admin", provider.GetRequiredService<IApplicationContext>().CurrentUser!.UserName);

        await auth.LogoutUserAsync();
        // After logout the token no longer validates, and the state provider reports an anonymous
        // user.
        Assert.False(await auth.ValidateTokenAsync());
        var state = await provider.GetRequiredService<JwtTokenAuthenticationStateProvider>().GetAuthenticationStateAsync();
        Assert.False(state.User.Identity!.IsAuthenticated);
    }

    [Fact]
    public async Task ParseToken_ReadsClaims_SplitsRoleArrays_AndTakesExpiryFromExp()
    {
        var provider = Wire(new ServerHandler(_ => new HttpResponseMessage(HttpStatusCode.OK))).GetRequiredService<JwtTokenAuthenticationStateProvider>();

        var parsed = await provider.ParseTokenAsync(Token);
        // A token with no exp claim gives DateTime.MinValue as its expiry.
        var noExp = await provider.ParseTokenAsync(Jwt("{\"sub\":\"x\"}"));

        Assert.Equal(new[] { "admins", "users" }, parsed.Claims.Where(c => c.Type == ClaimTypes.Role).Select(c => c.Value));
        Assert.Equal("Admin", parsed.Claims.Single(c => c.Type == ClaimTypes.Name).Value);
        Assert.Equal(new DateTime(2030, 1, 1, 0, 0, 0, DateTimeKind.Utc), parsed.AccessTokenExpireAt);
        Assert.Equal(DateTime.MinValue, noExp.AccessTokenExpireAt);
        // Parsing a token alone does not sign anyone in.
        Assert.False((await provider.GetAuthenticationStateAsync()).User.Identity!.IsAuthenticated);
    }

    [Fact]
    public async Task ApiHttpService_TurnsTheServicesErrorListIntoTheErrorsItLists()
    {
        var handler = new ServerHandler(_ => new HttpResponseMessage(HttpStatusCode.BadRequest)
        {
            Content = new StringContent("[{\"code\":\"Stock\",\"description\":\"Not enough in stock.\",\"type\":2,\"numericType\":2},{\"code\":\"Other\",\"description\":\"Second.\",\"type\":4}]"),
        });

        var result = await Wire(handler).GetRequiredService<IApiHttpService>().PostAsync(new Uri("api/wt/v1/Transactions", UriKind.Relative), new { });

        Assert.Equal(new[] { ("Stock", "Not enough in stock.", ErrorType.Validation), ("Other", "Second.", ErrorType.NotFound) },
            result.Errors.Select(e => (e.Code, e.Description, e.Type)));
    }

    [Fact]
    public async Task ReportApi_SendsEverySelectedId()
    {
        var handler = new ServerHandler(_ => new HttpResponseMessage(HttpStatusCode.OK) { Content = new ByteArrayContent([1]) });

        await Wire(handler).GetRequiredService<IReportApi>().GenerateReportAsync(new ReportQuery { SiteNr = 1, Ids = [3, 5] });

        // A list parameter goes into the query as one Ids key per value, in order.
        Assert.EndsWith("Ids=3&Ids=5", handler.Requests[0].RequestUri!.Query);
    }

    [Fact]
    public async Task ProcessApi_SendsEverySelectedNcFolderOfTheJobsFilter()
    {
        var handler = new ServerHandler(_ => new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent("{}") });

        await Wire(handler).GetRequiredService<IProcessApi>().GetJobsAsync(new JobsRequest(null, [3, 5], null));

        // The folder list is the second argument of JobsRequest and is sent as repeated
        // NCFolderNrs keys.
        Assert.Contains("NCFolderNrs=3&NCFolderNrs=5", handler.Requests[0].RequestUri!.Query);
    }

    [Fact]
    public async Task SignIn_IsKeptInLocalStorage_AndRestoredAfterAReloadWhileNotExpired()
    {
        var handler = new ServerHandler(_ => new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(Token) });
        var browser = new BunitJSInterop { Mode = JSRuntimeMode.Loose };
        var auth = Wire(handler, browser).GetRequiredService<IAuthenticationService>();
        await auth.AuthenticateUserAsync("Admin", "admin");
        // The second argument of setItem is the stored value, so it holds whatever the client
        // persisted at sign-in.
        var stored = (string)browser.VerifyInvoke("localStorage.setItem").Arguments[1]!;
        await auth.LogoutUserAsync();
        browser.VerifyInvoke("localStorage.removeItem");

        async Task<bool> SignedInAfterReload(string token)
        {
            var reloaded = new BunitJSInterop { Mode = JSRuntimeMode.Loose };
            // Each reload gets a new interop whose getItem for the key AccessToken returns the
            // given token.
            reloaded.Setup<string>("localStorage.getItem", "AccessToken").SetResult(token);
            var state = await Wire(handler, reloaded).GetRequiredService<JwtTokenAuthenticationStateProvider>().GetAuthenticationStateAsync();
            return state.User.Identity!.IsAuthenticated;
        }

        Assert.True(await SignedInAfterReload(stored));
        // This exp lies long in the past, so the restored token is rejected and the user stays
        // signed out.
        Assert.False(await SignedInAfterReload(Jwt("{\"exp\":1000000000}")));
    }
}
