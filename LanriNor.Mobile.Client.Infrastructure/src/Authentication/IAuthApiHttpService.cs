/*
 * Declares no members beyond IApiHttpService, giving the same contract a distinct type.
 */
using LanriNor.Mobile.Client.Infrastructure.Http;

namespace LanriNor.Mobile.Client.Infrastructure.Authentication;

public interface IAuthApiHttpService : IApiHttpService
{
}
