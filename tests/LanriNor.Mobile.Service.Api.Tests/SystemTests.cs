/*
 * Reads the settings, title and logo without logging in.
 */
using System.Net.Http.Json;
using Xunit;

namespace LanriNor.Mobile.Service.Api.Tests;

[Collection(nameof(ServiceApp))]
public class SystemTests(ServiceApp app)
{
    [Fact]
    public async Task Settings_AndTitle_ComeFromAppSettings_AndTheLogoFromTheClientUi()
    {
        var client = app.CreateClient();

        // windowsLogin is false in the test settings.
        Assert.False((await client.GetFromJsonAsync<System.Text.Json.JsonElement>("/api/wt/v1/System/Settings")).GetProperty("windowsLogin").GetBoolean());
        Assert.Equal("LanriNor WebApp", await client.GetFromJsonAsync<string>("/api/wt/v1/System/Title"));
        var logo = await client.GetAsync("/api/wt/v1/System/Logo");
        // RequestMessage holds the last request after redirects are followed, so this checks that
        // Logo redirects to the client UI's static SVG.
        Assert.Equal("/_content/LanriNor.Mobile.Client.UI/assets/logo.svg", logo.RequestMessage!.RequestUri!.AbsolutePath);
        Assert.Equal("image/svg+xml", logo.EnsureSuccessStatusCode().Content.Headers.ContentType!.MediaType);
    }
}
