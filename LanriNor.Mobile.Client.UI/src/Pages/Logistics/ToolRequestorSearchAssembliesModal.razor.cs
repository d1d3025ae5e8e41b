using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Client.UI.Pages.Logistics;

/// <summary>
/// Dialog that searches tool assemblies and forwards each chosen Tool to the parent; it holds no
/// list of its own.
/// </summary>
public class ToolRequestorSearchAssembliesModal : WtComponentBase
{
  private MudDialog? _dialog;

  private const string _gridParentId = "toolRequestorAssembliesGridParent";

  private string _searchText = string.Empty;

  protected override void BuildRenderTree(RenderTreeBuilder builder)
  {
    builder.OpenComponent<MudDialog>(0);
    // Always visible while rendered; the parent shows and hides the dialog by adding or removing
    // this component.
    builder.AddComponentParameter(1, "Visible", true);
    builder.AddComponentParameter(2, "VisibleChanged", EventCallback.Factory.Create<bool>(this, v =>
    {
      // Only the transition to hidden is handled, routing close-button and Escape closes through
      // the same path as the Close button.
      if (v == false)
      {
        HandleClose();
      }
    }));
    builder.AddComponentParameter(3, "Options", new DialogOptions
    {
      MaxWidth = MaxWidth.ExtraLarge,
      FullWidth = true,
      CloseButton = true,
      CloseOnEscapeKey = true,
      BackdropClick = false
    });
    builder.AddAttribute(4, "TitleContent", (RenderFragment)(builder2 =>
    {
      builder2.OpenComponent<MudText>(5);
      builder2.AddComponentParameter(6, "Typo", Typo.h6);
      builder2.AddAttribute(7, "ChildContent", (RenderFragment)(builder3 =>
      {
        builder3.AddContent(8, (object)Localize[$"{Domain.Localization.Translations.ToolAssemblies_Search_Text}"]);
      }));
      builder2.CloseComponent();
    }));
    builder.AddAttribute(9, "DialogContent", (RenderFragment)(builder2 =>
    {
      builder2.OpenElement(10, "div");
      builder2.AddAttribute(11, "class", "wtr-dialog-search-row");
      builder2.OpenElement(12, "div");
      builder2.AddAttribute(13, "class", "wtr-dialog-search-field");
      builder2.OpenComponent<MudTooltip>(14);
      builder2.AddComponentParameter(15, "Text", (string)Localize[$"{Domain.Localization.Translations.Assemblies_Search_Tooltip}"]);
      builder2.AddAttribute(16, "ChildContent", (RenderFragment)(builder3 =>
      {
        builder3.OpenComponent<MudTextField<string>>(17);
        builder3.AddComponentParameter(18, "Placeholder", (string)Localize[$"{Domain.Localization.Translations.Assemblies_Search_Placeholder}"]);
        builder3.AddComponentParameter(19, "Clearable", true);
        // With Immediate set, _searchText updates on every keystroke, so the grid receives each
        // change at once.
        builder3.AddComponentParameter(20, "Immediate", true);
        builder3.AddComponentParameter(21, "Variant", Variant.Outlined);
        builder3.AddComponentParameter(22, "Margin", Margin.Dense);
        builder3.AddComponentParameter(23, "Value", _searchText);
        builder3.AddComponentParameter(24, "ValueChanged", EventCallback.Factory.Create<string>(this, value => _searchText = value));
        builder3.CloseComponent();
      }));
      builder2.CloseComponent();
      builder2.CloseElement();
      builder2.AddMarkupContent(25, "\n            ");
      builder2.OpenElement(26, "div");
      builder2.AddAttribute(27, "class", "wtr-dialog-search-hint");
      builder2.OpenComponent<MudText>(28);
      builder2.AddComponentParameter(29, "Typo", Typo.body2);
      builder2.AddAttribute(30, "ChildContent", (RenderFragment)(builder3 =>
      {
        builder3.AddContent(31, (object)Localize[$"{Domain.Localization.Translations.General_AutoSearchMin_Text}"]);
      }));
      builder2.CloseComponent();
      builder2.CloseElement();
      builder2.CloseElement();
      builder2.AddMarkupContent(32, "\n        ");
      builder2.OpenElement(33, "div");
      // The grid gets this id as GridParentId so it can find its container element.
      builder2.AddAttribute(34, "id", _gridParentId);
      builder2.AddAttribute(35, "class", "wtr-dialog-grid-row");
      builder2.OpenComponent<ToolRequestorAssembliesGridView>(36);
      builder2.AddComponentParameter(37, "GridParentId", _gridParentId);
      // Search text goes down as a parameter, and the grid child applies the minimum-length hint
      // shown above.
      builder2.AddComponentParameter(38, "SearchTextValue", _searchText);
      builder2.AddComponentParameter(39, "OnAddAssembly", EventCallback.Factory.Create<Tool>(this, HandleAddAssembly));
      builder2.CloseComponent();
      builder2.CloseElement();
    }));
    builder.AddAttribute(40, "DialogActions", (RenderFragment)(builder2 =>
    {
      builder2.OpenComponent<MudButton>(41);
      builder2.AddComponentParameter(42, "Variant", Variant.Outlined);
      builder2.AddComponentParameter(43, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, HandleClose));
      builder2.AddAttribute(44, "ChildContent", (RenderFragment)(builder3 =>
      {
        builder3.AddContent(45, (object)Localize[$"{Domain.Localization.Translations.Jobs_Close_Button}"]);
      }));
      builder2.CloseComponent();
    }));
    builder.AddComponentReferenceCapture(46, reference => _dialog = (global::MudBlazor.MudDialog)reference);
    builder.CloseComponent();
  }

  [Parameter]
  [EditorRequired]
  public required EventCallback<Tool> OnAddAssembly { get; set; }

  [Parameter]
  [EditorRequired]
  public required EventCallback OnClose { get; set; }

  private Task HandleAddAssembly(Tool tool)
  {
    // The dialog stays open after an add, so several assemblies can be added in one session.
    return OnAddAssembly.InvokeAsync(tool);
  }

  /// <summary>
  /// Runs for both the Close button and any dialog-initiated hide.
  /// </summary>
  private void HandleClose()
  {
    // The returned task is not awaited, so OnClose may run before the dialog has finished closing.
    _dialog?.CloseAsync();

    // OnClose is invoked only when the parent has bound a handler; the call is not awaited.
    if (OnClose.HasDelegate)
    {
      OnClose.InvokeAsync();
    }
  }
}
