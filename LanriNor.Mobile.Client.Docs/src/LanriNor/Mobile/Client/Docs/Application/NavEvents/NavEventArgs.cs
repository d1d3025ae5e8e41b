/*
 * Carries the component type to show and its parameters through the Nav event.
 */
using System;
using System.Collections.Generic;

namespace LanriNor.Mobile.Client.Docs.Application.NavEvents;

internal class NavEventArgs : EventArgs
{
    public Type ComponentType { get; set; }

    public IDictionary<string, object> ComponentParameters { get; set; }
}
