namespace LanriNor.Mobile.Client.Domain.Models;

/// <summary>
/// Zustand der linken Menüleiste: Sichtbarkeit und Expand-Zustand pro TopMenu.
/// </summary>
public class NaviPanelState {
    /// <summary>
    /// A new instance shows the panel; top menus without an entry in the map have no stored state.
    /// </summary>
    public bool ShowMenuPanel { get; set; } = true;

    /// <summary>
    /// TopMenuId → IsExpanded.
    /// </summary>
    public Dictionary<int, bool> TopMenusExpandedStates { get; set; } = [];
}
