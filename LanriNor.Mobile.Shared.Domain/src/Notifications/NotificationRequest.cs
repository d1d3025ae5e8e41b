/*
 * Mutable request pairing a notification kind with a message id.
 */
namespace LanriNor.Mobile.Shared.Domain.Notifications;

#nullable enable

public record NotificationRequest
{
    public NotificationRequest()

    {
      // Ensures a new request starts with a non-null MessageId.
      this.MessageId = string.Empty;
    }

    public NotificationKind Kind { get; set; }

    public string MessageId { get; set; }
}
