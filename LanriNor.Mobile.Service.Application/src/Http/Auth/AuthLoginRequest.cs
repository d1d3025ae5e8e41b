/*
 * Login credentials; both default to empty strings rather than null.
 */
namespace LanriNor.Mobile.Service.Application.Http.Auth
{
    public class AuthLoginRequest
    {
        public string Username { get; set; } = string.Empty;

        public string Password { get; set; } = string.Empty;
    }
}
