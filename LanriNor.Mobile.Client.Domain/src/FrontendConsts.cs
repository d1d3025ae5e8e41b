namespace LanriNor.Mobile.Client.Domain;

/// <summary>
///     Provides all constant in the api communication between frontend and backend.
/// </summary>
public static class FrontendConsts
{
    /// <summary>
    /// Keys 
    /// </summary>
    public const string NaviPanelStateKey = "NaviPanelState";
}
