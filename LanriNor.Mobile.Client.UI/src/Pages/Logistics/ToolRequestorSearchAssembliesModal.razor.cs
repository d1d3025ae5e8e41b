/*
 * Shows a full-width dialog for searching assemblies, with a search field and an embedded
 * assemblies grid. Each edit stores the text in _searchText, and the next render passes it to the
 * grid as SearchTextValue. Assemblies the grid adds are forwarded unchanged to OnAddAssembly.
 * Closing by the close button, Escape or the Close action goes through HandleClose, which closes
 * the captured dialog and then raises OnClose. Backdrop clicks do not close it.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Client.UI.Pages.Logistics;

public class ToolRequestorSearchAssembliesModal : WtComponentBase
{
  /// <summary>
  /// Filled by the reference capture during rendering; it stays null until the dialog has rendered
  /// once.
  /// </summary>
  private MudDialog? _dialog;

  /// <summary>
  /// Used both as the wrapper div's id and as the grid's GridParentId, so the two stay equal.
  /// </summary>
  private const string _gridParentId = "toolRequestorAssembliesGridParent";

  /// <summary>
  /// Starts empty and is replaced on each edit of the search field.
  /// </summary>
  private string _searchText = string.Empty;

  protected override void BuildRenderTree(RenderTreeBuilder builder)
  {
    builder.OpenComponent<MudDialog>(0);
    // Visible is always true, so closing is seen only through VisibleChanged, and only a false
    // value calls HandleClose.
    builder.AddComponentParameter(1, "Visible", true);
    builder.AddComponentParameter(2, "VisibleChanged", EventCallback.Factory.Create<bool>(this, v =>
    {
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
    builder.AddAttribute(4, "TitleContent", (RenderFragment)(titleContentBuilder =>
    {
      titleContentBuilder.OpenComponent<MudText>(5);
      titleContentBuilder.AddComponentParameter(6, "Typo", Typo.h6);
      titleContentBuilder.AddAttribute(7, "ChildContent", (RenderFragment)(textBuilder =>
      {
        textBuilder.AddContent(8, (object)Localize[$"{Domain.Localization.Translations.ToolAssemblies_Search_Text}"]);
      }));
      titleContentBuilder.CloseComponent();
    }));
    builder.AddAttribute(9, "DialogContent", (RenderFragment)(dialogContentBuilder =>
    {
      dialogContentBuilder.OpenElement(10, "div");
      dialogContentBuilder.AddAttribute(11, "class", "wtr-dialog-search-row");
      dialogContentBuilder.OpenElement(12, "div");
      dialogContentBuilder.AddAttribute(13, "class", "wtr-dialog-search-field");
      dialogContentBuilder.OpenComponent<MudTooltip>(14);
      dialogContentBuilder.AddComponentParameter(15, "Text", (string)Localize[$"{Domain.Localization.Translations.Assemblies_Search_Tooltip}"]);
      dialogContentBuilder.AddAttribute(16, "ChildContent", (RenderFragment)(tooltipBuilder =>
      {
        tooltipBuilder.OpenComponent<MudTextField<string>>(17);
        tooltipBuilder.AddComponentParameter(18, "Placeholder", (string)Localize[$"{Domain.Localization.Translations.Assemblies_Search_Placeholder}"]);
        tooltipBuilder.AddComponentParameter(19, "Clearable", true);
        // Immediate makes the field report each keystroke rather than waiting for blur, so the
        // grid receives the text as it is typed.
        tooltipBuilder.AddComponentParameter(20, "Immediate", true);
        tooltipBuilder.AddComponentParameter(21, "Variant", Variant.Outlined);
        tooltipBuilder.AddComponentParameter(22, "Margin", Margin.Dense);
        tooltipBuilder.AddComponentParameter(23, "Value", _searchText);
        // The callback's receiver is this component, so after _searchText is set the dialog
        // re-renders and hands the new text to the grid.
        tooltipBuilder.AddComponentParameter(24, "ValueChanged", EventCallback.Factory.Create<string>(this, value => _searchText = value));
        tooltipBuilder.CloseComponent();
      }));
      dialogContentBuilder.CloseComponent();
      dialogContentBuilder.CloseElement();
      dialogContentBuilder.AddMarkupContent(25, "\n            ");
      dialogContentBuilder.OpenElement(26, "div");
      dialogContentBuilder.AddAttribute(27, "class", "wtr-dialog-search-hint");
      dialogContentBuilder.OpenComponent<MudText>(28);
      dialogContentBuilder.AddComponentParameter(29, "Typo", Typo.body2);
      dialogContentBuilder.AddAttribute(30, "ChildContent", (RenderFragment)(textBuilder =>
      {
        textBuilder.AddContent(31, (object)Localize[$"{Domain.Localization.Translations.General_AutoSearchMin_Text}"]);
      }));
      dialogContentBuilder.CloseComponent();
      dialogContentBuilder.CloseElement();
      dialogContentBuilder.CloseElement();
      dialogContentBuilder.AddMarkupContent(32, "\n        ");
      dialogContentBuilder.OpenElement(33, "div");
      dialogContentBuilder.AddAttribute(34, "id", _gridParentId);
      dialogContentBuilder.AddAttribute(35, "class", "wtr-dialog-grid-row");
      dialogContentBuilder.OpenComponent<ToolRequestorAssembliesGridView>(36);
      dialogContentBuilder.AddComponentParameter(37, "GridParentId", _gridParentId);
      // The grid receives the search text as a parameter on every render of the dialog content.
      dialogContentBuilder.AddComponentParameter(38, "SearchTextValue", _searchText);
      dialogContentBuilder.AddComponentParameter(39, "OnAddAssembly", EventCallback.Factory.Create<Tool>(this, HandleAddAssembly));
      dialogContentBuilder.CloseComponent();
      dialogContentBuilder.CloseElement();
    }));
    builder.AddAttribute(40, "DialogActions", (RenderFragment)(dialogActionsBuilder =>
    {
      dialogActionsBuilder.OpenComponent<MudButton>(41);
      dialogActionsBuilder.AddComponentParameter(42, "Variant", Variant.Outlined);
      dialogActionsBuilder.AddComponentParameter(43, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, HandleClose));
      dialogActionsBuilder.AddAttribute(44, "ChildContent", (RenderFragment)(buttonBuilder =>
      {
        buttonBuilder.AddContent(45, (object)Localize[$"{Domain.Localization.Translations.Jobs_Close_Button}"]);
      }));
      dialogActionsBuilder.CloseComponent();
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

  /// <summary>
  /// Passes the tool through to the parent without changing it.
  /// </summary>
  private Task HandleAddAssembly(Tool tool)
  {
    return OnAddAssembly.InvokeAsync(tool);
  }

  /// <summary>
  /// Neither call is awaited, so OnClose is raised without waiting for the dialog to finish
  /// closing.
  /// </summary>
  private void HandleClose()
  {
    _dialog?.CloseAsync();

    // Skips the notification when the parent bound no handler.
    if (OnClose.HasDelegate)
    {
      OnClose.InvokeAsync();
    }
  }
}
