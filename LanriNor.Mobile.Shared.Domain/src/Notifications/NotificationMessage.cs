/*
 * Positional record holding a notification's kind, message id, sender user id and send time.
 */
using System;

namespace LanriNor.Mobile.Shared.Domain.Notifications;

public sealed record NotificationMessage(NotificationKind NotificationKind, string MessageId, int SenderUserId, DateTimeOffset SentAtUtc);
