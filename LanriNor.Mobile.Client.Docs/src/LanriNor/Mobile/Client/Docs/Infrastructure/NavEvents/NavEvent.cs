using LanriNor.Mobile.Client.Docs.Application.NavEvents;

namespace LanriNor.Mobile.Client.Docs.Infrastructure.NavEvents;

/// <summary>
/// Navigation event class.
/// </summary>
internal class NavEvent : INavEvent
{
    /// <summary>
    /// Navigation event.
    /// </summary>
    public event EventHandler<NavEventArgs>? Nav;

    /// <summary>
    /// Triggers navigation event.
    /// </summary>
    /// <param name="componentType">The component type.</param>
    /// <param name="componentParameters">The component parameters.</param>
    public void OnNavEvent(Type componentType, IDictionary<string, object> componentParameters = null)
    {
        // Parameters may be null; subscribers receive them as passed.
        this.Nav?.Invoke(this, new NavEventArgs() { ComponentType = componentType, ComponentParameters = componentParameters });
    }
}
