namespace LanriNor.Mobile.Shared.Domain.Dtos.System;

/// <summary>
/// The service settings a client may read before signing in.
/// </summary>
public class SettingsDto
{
    public bool WindowsLogin { get; set; }
}
