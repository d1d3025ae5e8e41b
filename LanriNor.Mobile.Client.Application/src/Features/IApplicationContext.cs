/*
 * Shared client state: the API base address, whether the client runs under WebAssembly, and the
 * current site and user, both settable by whoever signs the user in.
 */
using LanriNor.Mobile.Client.Application.Pocos.Authentication;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Client.Application.Features;

public interface IApplicationContext
{
    string BaseUrl { get; }

    bool IsWasm { get; }

    Site? CurrentSite { get; set; }

    User? CurrentUser { get; set; }
}
