/*
 * Hands each published message to LogEvent subscribers as LogDataEventArgs; with no subscribers,
 * Publish does nothing.
 */
using LanriNor.Mobile.Client.Starter.Application.Events;

namespace LanriNor.Mobile.Client.Starter.Infrastructure.Events;

public class LogEvents : ILogEvents
{
    public event EventHandler<LogDataEventArgs>? LogEvent;

    public void Publish(string message) => LogEvent?.Invoke(this, new LogDataEventArgs { Message = message });
}
