/*
 * Checks, against the shared test service, that the WebAssembly client is served under /client/,
 * that the /light/ page prerenders a login form posting to /api/login, and that a form login signs
 * in by cookie. The last test also checks that a request with a foreign Origin gets no credentials
 * header back.
 */
using System.Net;
using Xunit;

namespace LanriNor.Mobile.Service.Api.Tests;

[Collection(nameof(ServiceApp))]
public class ClientHostingTests(ServiceApp app)
{
    [Fact]
    public async Task Client_ServesTheWasmIndexAndItsBootResource()
    {
        var client = app.CreateClient();

        Assert.Contains("<base href=\"/client/\"", await client.GetStringAsync("/client/"));
        // A deep path with no file behind it must return the same index page with its /client/
        // base, not a 404.
        Assert.Contains("<base href=\"/client/\"", await client.GetStringAsync("/client/some/page"));
        Assert.Equal(HttpStatusCode.OK, (await client.GetAsync("/client/_framework/blazor.webassembly.js")).StatusCode);
    }

    [Fact]
    public async Task Light_PrerendersTheLoginForm()
    {
        var html = await app.CreateClient().GetStringAsync("/light/");

        Assert.Contains("id=\"loginForm\"", html);
        Assert.Contains("action=\"/api/login?returnUrl=", html);
    }

    [Fact]
    public async Task LightLogin_WrongPasswordGoesBackWithTheError_RightOneSignsInByCookie()
    {
        // Redirects are not followed, so the 302 and its Location header can be read; the
        // handler's cookie container keeps the sign-in cookie for the later GET.
        using var client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false }) { BaseAddress = app.CreateClient().BaseAddress };
        Task<HttpResponseMessage> PostLogin(string password) => client.PostAsync("/api/login?returnUrl=/light&wasm=false",
            new FormUrlEncodedContent(new Dictionary<string, string> { ["Username"] = "Admin", ["Password"] = password }));

        var wrong = await PostLogin("wrong");
        Assert.Equal(HttpStatusCode.Redirect, wrong.StatusCode);
        // A failed login redirects back to the returnUrl with error=true and the entered user
        // name.
        Assert.Equal("/light?error=true&username=Admin", wrong.Headers.Location!.OriginalString);

        var right = await PostLogin("admin");
        Assert.Equal(HttpStatusCode.Redirect, right.StatusCode);
        // This GET carries the cookie from the successful login, so the page renders the logout
        // form instead of the login form.
        var home = await client.GetStringAsync("/light/");
        Assert.DoesNotContain("id=\"loginForm\"", home);
        Assert.Contains("action=\"/api/logout\"", home);

        // A page of another site may not read the signed-in user's API responses.
        using var fromOtherSite = new HttpRequestMessage(HttpMethod.Get, "/api/wt/v1/Account") { Headers = { { "Origin", "http://other.example" } } };
        // The request still succeeds; only Access-Control-Allow-Credentials is withheld, and
        // without it a browser does not hand the response to the other site's script.
        var account = await client.SendAsync(fromOtherSite);
        Assert.Equal(HttpStatusCode.OK, account.StatusCode);
        Assert.False(account.Headers.Contains("Access-Control-Allow-Credentials"));
    }
}
