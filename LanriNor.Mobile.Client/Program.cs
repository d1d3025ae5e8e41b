/*
 * Boots the Blazor WebAssembly client: mounts App and HeadOutlet, derives the API base address,
 * and registers infrastructure, UI libraries, authorization and shared page state before running
 * the host.
 */
using LanriNor.Mobile.Client.Application.Features;
using LanriNor.Mobile.Client.Infrastructure;
using LanriNor.Mobile.Client.Infrastructure.Authentication;
using LanriNor.Mobile.Client.Infrastructure.Services;
using LanriNor.Mobile.Client.UI;
using LanriNor.Mobile.Client.UI.Features;
using LanriNor.Mobile.Client.UI.Features.States;
using LanriNor.Mobile.Client.UI.Pages.Authentication;
using LanriNor.Mobile.Client.UI.Pages.Authentication.Validators;
using FluentValidation;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.WebAssembly.Hosting;
using MudBlazor.Services;

var builder = WebAssemblyHostBuilder.CreateDefault(args);
builder.RootComponents.Add<App>("#app");
builder.RootComponents.Add<HeadOutlet>("head::after");

// The client is served under /client/; the API lives at the site root.
var apiBase = new Uri(builder.HostEnvironment.BaseAddress).GetLeftPart(UriPartial.Authority) + "/";

var services = builder.Services;
// apiBase keeps only scheme, host and port, so a base address with the path /client/ turns into
// the same host with the path /, used by both the named HttpClient and the application context.
services.AddInfrastructure(builder.Configuration, isWasm: true);
services.AddHttpClient("mobile-api", client => client.BaseAddress = new Uri(apiBase));
services.AddMudServices();
services.AddAntDesign();
services.AddLocalization();
services.AddAuthorizationCore();
// Resolves AuthenticationStateProvider to the scoped JwtTokenAuthenticationStateProvider, so both
// types give the same instance; the concrete type must be registered or resolution throws.
services.AddScoped<AuthenticationStateProvider>(sp => sp.GetRequiredService<JwtTokenAuthenticationStateProvider>());
services.AddScoped<IApplicationContext>(_ => new ApplicationContext { BaseUrl = apiBase, IsWasm = true });
// In WebAssembly scoped services live as long as the app, so every component shares one
// GeneralLoadingState and one PagePathService.
services.AddScoped<GeneralLoadingState>();
services.AddScoped<PagePathService>();
services.AddScoped<ImageProcessingService>();
services.AddScoped<ReportingApi>();
services.AddScoped<IValidator<LoginViewModel>, LoginViewModelValidator>();

await builder.Build().RunAsync();
