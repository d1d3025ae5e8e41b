/*
 * Contract with one asynchronous method that delivers a NotificationMessage.
 */
using LanriNor.Mobile.Shared.Domain.Notifications;

namespace LanriNor.Mobile.Service.Application.Notifications
{
    public interface INotificationClient
    {
        Task ReceiveNotification(NotificationMessage message);
    }
}
