/*
 * Code-behind that gives a nav bar item its required DocTreeNode parameter.
 */
using Microsoft.AspNetCore.Components;


using LanriNor.Mobile.Client.Docs.Data;

namespace LanriNor.Mobile.Client.Docs.Components;

public partial class NavBarItem
{
    [Parameter, EditorRequired]
    public required DocTreeNode Node { get; set; }
}
