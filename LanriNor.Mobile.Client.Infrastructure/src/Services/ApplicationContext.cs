using LanriNor.Mobile.Client.Application.Features;
using LanriNor.Mobile.Client.Application.Pocos.Authentication;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Client.Infrastructure.Services;

/// <summary>
/// The session's state; the host sets BaseUrl and IsWasm when it registers it.
/// </summary>
public class ApplicationContext : IApplicationContext
{
    public string BaseUrl { get; init; } = string.Empty;

    public bool IsWasm { get; init; }

    public Site? CurrentSite { get; set; }

    public User? CurrentUser { get; set; }
}
