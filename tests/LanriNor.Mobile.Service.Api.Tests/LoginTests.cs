/*
 * Checks the token endpoint and the bearer protection of the account endpoint against the shared
 * test service.
 */
using System.Net;
using System.Net.Http.Json;
using Xunit;

namespace LanriNor.Mobile.Service.Api.Tests;

[Collection(nameof(ServiceApp))]
public class LoginTests(ServiceApp app)
{
    [Fact]
    public async Task Token_OfTheSeededAdmin_OpensTheAccount()
    {
        // Returns a client that carries the bearer token of the seeded Admin.
        var client = await app.LoginAsync();

        var account = await client.GetFromJsonAsync<System.Text.Json.JsonElement>("/api/wt/v1/Account");

        Assert.Equal("Admin", account.GetProperty("name").GetString());
    }

    [Fact]
    public async Task WrongPassword_IsRefusedWithTheCodesError()
    {
        // With useBadRequest=true, a wrong password is answered with 400 and the error text in the
        // body.
        var response = await app.CreateClient().PostAsync("/api/token?useBadRequest=true", new MultipartFormDataContent
        {
            { new StringContent("Admin"), "Username" },
            { new StringContent("wrong"), "Password" }
        });

        Assert.Equal(HttpStatusCode.BadRequest, response.StatusCode);
        Assert.Contains("User name or password is not valid", await response.Content.ReadAsStringAsync());
    }

    [Fact]
    public async Task Account_WithoutToken_IsUnauthorized()
    {
        // No Authorization header is sent, so 401 is expected.
        var response = await app.CreateClient().GetAsync("/api/wt/v1/Account");

        Assert.Equal(HttpStatusCode.Unauthorized, response.StatusCode);
    }
}
