/*
 * Keeps a newest-first list of up to 50 timestamped messages from an injected log event source and
 * re-renders when one arrives. The handler is attached after the first render and kept in a field
 * so Dispose can detach that same delegate.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using LanriNor.Mobile.Client.Domain.Localization;
using LanriNor.Mobile.Client.Starter.Application.Events;

namespace LanriNor.Mobile.Client.Starter.Components;

public partial class LogView : IDisposable
{
    [Inject]
    private ILogEvents LogEvents { get; set; } = default!;

    [Inject]
    private IStringLocalizer<Translations> Localize { get; set; } = default!;

    /// <summary>
    /// Newest entry sits at index 0.
    /// </summary>
    private readonly List<string> _messages = [];

    private EventHandler<LogDataEventArgs>? _onLogEvent;

    /// <inheritdoc />
    protected override void OnAfterRender(bool firstRender)
    {
        if (firstRender)
        {
            // Subscribes only once, after the first render; Dispose unsubscribes.
            LogEvents.LogEvent += _onLogEvent = (sender, args) =>
            {
                // A null message still produces an entry holding only the local timestamp and a
                // space.
                var entry = DateTime.Now.ToString("yy-MM-dd HH:mm:sss") + " " + (args.Message ?? string.Empty);

                // The event can be raised off the renderer's thread, so the list change and
                // StateHasChanged are marshalled through InvokeAsync.
                _ = InvokeAsync(() =>
                {
                    _messages.Insert(0, entry);

                    // Inserting a 51st entry drops the last, oldest one, so the count stays at 50.
                    if (_messages.Count > 50)
                    {
                        _messages.RemoveAt(_messages.Count - 1);
                    }

                    StateHasChanged();
                });
            };
        }

        base.OnAfterRender(firstRender);
    }

    private void ClearLog()
    {
        _messages.Clear();
    }

    public void Dispose()
    {
        // If disposal comes before the first render, the field is still null and removing it
        // leaves the event unchanged.
        LogEvents.LogEvent -= _onLogEvent;
    }
}
