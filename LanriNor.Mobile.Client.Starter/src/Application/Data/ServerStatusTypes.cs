namespace LanriNor.Mobile.Client.Starter.Application.Data;

public enum ServerStatusTypes {
    /// <summary>
    ///     Checking existing api servers
    /// </summary>
    Checking,
    
    /// <summary>
    /// Checking is the zero value, so a default or unset status reads as Checking.
    /// </summary>
    Starting,
    Running,
    
    Stopping,
    
    Stopped
}
