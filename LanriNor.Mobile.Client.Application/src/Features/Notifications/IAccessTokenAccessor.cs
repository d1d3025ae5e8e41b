/*
 * Declares an asynchronous lookup of the current access token, which may be null.
 */
namespace LanriNor.Mobile.Client.Application.Features.Notifications;

public interface IAccessTokenAccessor
{
    Task<string?> GetAccessTokenAsync();
}
