/*
 * Sends a notification request to the server by POSTing it as the body to the Notifications
 * broadcast route under the default v1 prefix, and returns the HTTP service's Success or its
 * errors unchanged.
 */
using ErrorOr;
using LanriNor.Mobile.Client.Application.Features.RemoteApis;
using LanriNor.Mobile.Client.Infrastructure.Http;
using LanriNor.Mobile.Shared.Domain.Notifications;

namespace LanriNor.Mobile.Client.Infrastructure.RemoteAPIs
{
    /// <summary>
    /// API client for notification operations.
    /// </summary>
    internal class NotificationsApi(IApiHttpService apiHttpService) : RemoteApiBase(apiHttpService), INotificationsApi
    {
        /// <summary>
        /// GetUrl puts the base prefix in front of this name, so broadcasts go to
        /// api/wt/v1/Notifications/broadcast.
        /// </summary>
        private const string NotificationControllerName = "Notifications";

        /// <inheritdoc/>
        public async Task<ErrorOr<Success>> BroadcastAsync(NotificationRequest request, CancellationToken cancellationToken = default) =>
            await ApiHttpService.PostAsync<NotificationRequest, Success>(GetUrl(NotificationControllerName).AppendPathSegment("broadcast").ToUri(), request, cancellationToken);
    }
}
