/*
 * Event data that carries an optional log message, which can only be set when the object is
 * created.
 */
using System;

namespace LanriNor.Mobile.Client.Starter.Application.Events;
public class LogDataEventArgs : EventArgs
{
    public string? Message { get; init; }
}
