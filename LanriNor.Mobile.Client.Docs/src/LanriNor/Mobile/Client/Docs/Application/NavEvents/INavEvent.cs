/*
 * Declares a navigation channel: callers pass a component type with optional parameters, and
 * listeners subscribe to Nav.
 */
using System;
using System.Collections.Generic;

namespace LanriNor.Mobile.Client.Docs.Application.NavEvents;

internal interface INavEvent
{
    event EventHandler<NavEventArgs> Nav;

    void OnNavEvent(Type componentType, IDictionary<string, object> componentParameters = null);
}
