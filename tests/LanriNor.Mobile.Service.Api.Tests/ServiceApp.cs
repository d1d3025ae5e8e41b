using System.Net.Http.Headers;
using Bunit;
using LanriNor.Mobile.Client.Application.Features;
using LanriNor.Mobile.Client.Infrastructure;
using LanriNor.Mobile.Client.Infrastructure.Authentication;
using LanriNor.Mobile.Client.Infrastructure.Services;
using LanriNor.Mobile.Client.UI.Features;
using LanriNor.Mobile.Client.UI.Features.States;
using LanriNor.Mobile.Shared.Domain.Entities.Data;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using MudBlazor.Services;
using Microsoft.AspNetCore.Mvc.Testing;
using Xunit;

namespace LanriNor.Mobile.Service.Api.Tests;

/// <summary>
/// The service as Program wires it, on a stand-in database of its own (created and seeded at start).
/// </summary>
public sealed class ServiceApp : WebApplicationFactory<Program>
{
    static ServiceApp() =>
        Environment.SetEnvironmentVariable("AppSettings__DbServer", "sqlite:" + Directory.CreateTempSubdirectory("lanrinor-test").FullName);

    // Kestrel, as in production: the Negotiate (Windows) scheme the service registers needs it.
    public ServiceApp() => UseKestrel(0);

    /// <summary>
    /// The client's own components and remote APIs, wired as the WebAssembly host wires them, against
    /// this service, signed in on site 1.
    /// </summary>
    public async Task<BunitContext> ClientAsync(string user = "Admin", string password = "admin")
    {
        var ctx = new BunitContext();
        ctx.JSInterop.Mode = JSRuntimeMode.Loose;
        var baseUrl = CreateClient().BaseAddress!.ToString();
        var services = ctx.Services;
        services.AddInfrastructure(new ConfigurationBuilder().Build(), isWasm: true);
        services.AddHttpClient("mobile-api", client => client.BaseAddress = new Uri(baseUrl));
        services.AddMudServices();
        services.AddAntDesign();
        services.AddLocalization();
        services.AddScoped<IApplicationContext>(_ => new ApplicationContext { BaseUrl = baseUrl, IsWasm = true, CurrentSite = new Site { Nr = 1, Name = "Main" } });
        services.AddScoped<GeneralLoadingState>();
        services.AddScoped<PagePathService>();
        services.AddScoped<ImageProcessingService>();
        services.AddScoped<ReportingApi>();
        await services.GetRequiredService<IAuthenticationService>().AuthenticateUserAsync(user, password);
        return ctx;
    }

    public async Task<HttpClient> LoginAsync(string userName = "Admin", string password = "admin")
    {
        var client = CreateClient();
        var response = await client.PostAsync("/api/token", new MultipartFormDataContent
        {
            { new StringContent(userName), "Username" },
            { new StringContent(password), "Password" }
        });
        response.EnsureSuccessStatusCode();
        client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", (await response.Content.ReadAsStringAsync()).Trim('"'));
        return client;
    }
}

[CollectionDefinition(nameof(ServiceApp))]
public sealed class ServiceAppCollection : ICollectionFixture<ServiceApp>;
