/*
 * Hosts a component chosen at run time, starting on DocReader with an empty parameter set. It
 * swaps the component whenever the injected navigation channel raises Nav.
 */
using System;
using System.Collections.Generic;

using Microsoft.AspNetCore.Components;

using LanriNor.Mobile.Client.Docs.Application.NavEvents;

namespace LanriNor.Mobile.Client.Docs.Components;

public partial class DocContainer : ComponentBase
{
    [Inject]
    private INavEvent NavEvent { get; set; }

    private Type _componentType = typeof(DocReader);

    private IDictionary<string, object> _componentParameters = new Dictionary<string, object>();

    protected override void OnInitialized()
    {
        if (NavEvent != null)
        {
            NavEvent.Nav += OnNavEvent;
        }

        base.OnInitialized();
    }

    private void OnNavEvent(object sender, NavEventArgs e)
    {
        _componentType = e.ComponentType;
        // A null parameter set keeps the previous dictionary, so the new component type receives
        // the old parameters.
        if (e.ComponentParameters != null)
        {
            _componentParameters = e.ComponentParameters;
        }

        // Nav is raised by other components rather than by this component's own event handlers, so
        // no re-render follows automatically and one is requested here.
        StateHasChanged();
    }
}
