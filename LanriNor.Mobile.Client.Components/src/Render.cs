 /*
  * Renders its child content unchanged while passing each Blazor lifecycle hook on to a
  * parent-supplied callback, so a parent can run code at those points from markup.
  */
 using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace LanriNor.Mobile.Client.Components;

public class Render : ComponentBase
{
  protected override void BuildRenderTree(RenderTreeBuilder __builder)
  {
    // Sequence number 0 is safe because this is the only frame the component emits.
    __builder.AddContent(0, ChildContent);
  }
  [Parameter, EditorRequired] public required RenderFragment ChildContent { get; set; }
  [Parameter] public EventCallback InitializedAsync { get; set; }
  [Parameter] public EventCallback Initialized { get; set; }
  [Parameter] public EventCallback<bool> AfterRenderAsync { get; set; }
  [Parameter] public EventCallback<bool> AfterRender { get; set; }
  protected override Task OnInitializedAsync() => this.InitializedAsync.InvokeAsync();
  /// <summary>
  /// The returned task is discarded, so the framework does not wait for this callback to finish.
  /// </summary>
  protected override void OnInitialized() => this.Initialized.InvokeAsync();
  protected override Task OnAfterRenderAsync(bool firstRender) => this.AfterRenderAsync.InvokeAsync(firstRender);
  protected override void OnAfterRender(bool firstRender) => this.AfterRender.InvokeAsync(firstRender);
}
