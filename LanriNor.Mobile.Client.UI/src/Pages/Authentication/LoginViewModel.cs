namespace LanriNor.Mobile.Client.UI.Pages.Authentication;

/// <summary>
///     Represents the data model for user login, containing the user's name and password.
/// </summary>
public class LoginViewModel
{
    /// <summary>
    /// Null until set; the validator rejects null, empty or whitespace values.
    /// </summary>
    public string Username { get; set; }
    public string Password { get; set; }
}
