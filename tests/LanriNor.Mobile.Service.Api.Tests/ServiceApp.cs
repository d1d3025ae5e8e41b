using System.Net.Http.Headers;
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
