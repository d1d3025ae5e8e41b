/*
 * Publishes log messages as text and hands them to subscribers through LogEvent.
 */
namespace LanriNor.Mobile.Client.Starter.Application.Events;

public interface ILogEvents {
    event EventHandler<LogDataEventArgs>? LogEvent;

    void Publish( string message );
}
