/*
 * Renders a form of folder-path text fields, checks each entered path for existence, and sends the
 * edited set back through ISystemApi on save. LoadAsync calls LoadSettingsAsync, which fetches the
 * folders, turns them into a view model kept in _userFoldersModel, validates it once and returns
 * it to the child content that draws the form. Each edit writes into the model and reruns
 * ValidateFormAsync, which resets and recomputes the per-field error flags and messages that the
 * render tree reads to show or hide red error text. IsSaveAllowed folds those flags together and,
 * with _isBusy, decides whether the save button is enabled; SaveSettingsAsync revalidates before
 * it calls the update API.
 */
using Blazored.FluentValidation;
using ErrorOr;
using FluentValidation;
using MudBlazor;
using LanriNor.Mobile.Client.Application.Features.RemoteApis;
using LanriNor.Mobile.Client.Domain.Localization;
using LanriNor.Mobile.Client.UI.Models.AdminSettings;
using LanriNor.Mobile.Shared.Domain;

namespace LanriNor.Mobile.Client.UI.Pages.Administration;

/// <summary>
/// Inherits Localize, LoadingState, AppContext, CancellationToken, LogInfo and LogError from
/// WtComponentBase; all of them are used below but defined there.
/// </summary>
public class UserFoldersComponent : WtComponentBase
{
    /// <summary>
    /// True only while SaveSettingsAsync waits on the update call; the save button is disabled
    /// while it is set, so a second click cannot start an overlapping save.
    /// </summary>
    private bool _isBusy;
    /// <summary>
    /// Filled by LoadSettingsAsync and read by DoValidationAsync and SaveSettingsAsync through the
    /// null-forgiving operator, so validation and saving assume a successful load has already
    /// stored a model here.
    /// </summary>
    private UserFoldersViewModel? _userFoldersModel;

    /// <summary>
    /// Builds the page by hand on the render tree builder; every Open call must be matched by a
    /// Close call in reverse order, and each sequence value must stay fixed per call site so Blazor
    /// can diff renders correctly.
    /// </summary>
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        // LoadAsync owns the loading step: it invokes LoadFunction and renders ChildContent with
        // the loaded model, so nothing inside the form is built until LoadSettingsAsync has
        // produced a UserFoldersViewModel.
        __builder.OpenComponent<LanriNor.Mobile.Client.Components.LoadAsync<LanriNor.Mobile.Client.UI.Models.AdminSettings.UserFoldersViewModel>>(0);
        // The lambda defers the call, so LoadAsync decides when loading runs rather than this
        // render starting it.
        __builder.AddComponentParameter(1, "LoadFunction", (System.Func<System.Threading.Tasks.Task<ErrorOr.ErrorOr<LanriNor.Mobile.Client.UI.Models.AdminSettings.UserFoldersViewModel>>>) (() => this.LoadSettingsAsync()));
        // The model parameter is the value LoadAsync passes in, the same object returned from
        // LoadSettingsAsync, so field edits below change what DoValidationAsync and
        // SaveSettingsAsync later read.
        __builder.AddAttribute(2, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment<LanriNor.Mobile.Client.UI.Models.AdminSettings.UserFoldersViewModel>) (model => (Microsoft.AspNetCore.Components.RenderFragment) (loadAsyncBuilder =>
        {
            loadAsyncBuilder.OpenElement(3, "div");
            loadAsyncBuilder.AddAttribute(4, "class", "align-center-top");
            loadAsyncBuilder.AddAttribute(5, "style", "width:100%");
            // A vertical stack with spacing 3, capped at half the available width, holds one
            // labelled block per folder plus the button row.
            loadAsyncBuilder.OpenComponent<MudBlazor.MudStack>(6);
            loadAsyncBuilder.AddComponentParameter(7, "Spacing", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(3));
            loadAsyncBuilder.AddComponentParameter(8, "Class", "wtm-max-width");
            loadAsyncBuilder.AddComponentParameter(9, "Style", "max-width:50%");
            loadAsyncBuilder.AddAttribute(10, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment) (stackBuilder =>
            {
                // Each folder block repeats the same shape: a bold label, a text field bound to
                // one model property, and a red text that is hidden unless that property's error
                // flag is set.
                stackBuilder.OpenElement(11, "div");
                stackBuilder.AddAttribute(12, "class", "wtm-max-width");
                stackBuilder.OpenComponent<MudBlazor.MudText>(13);
                stackBuilder.AddComponentParameter(14, "Typo", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Typo>(MudBlazor.Typo.body1));
                stackBuilder.AddComponentParameter(15, "Style", "font-weight:600;margin-bottom:0.25rem");
                stackBuilder.AddAttribute(16, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment) (textBuilder =>
                {
                    // The label and the field placeholder use the same translation key, so the
                    // prompt inside an empty field matches its heading.
                    textBuilder.AddContent(17, Localize[Translations.Settings_UserFolders_UserReportDirectory]);
                }));
                stackBuilder.CloseComponent();
                stackBuilder.AddMarkupContent(18, "\n                ");
                stackBuilder.OpenComponent<MudBlazor.MudTextField<string>>(19);
                // Immediate makes the field report its value on each input instead of on blur, so
                // validation runs as the user types; Clearable lets the user empty the field, and
                // an empty value counts as valid.
                stackBuilder.AddComponentParameter(20, "Immediate", true);
                stackBuilder.AddComponentParameter(21, "Clearable", true);
                stackBuilder.AddComponentParameter(22, "Placeholder", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Localize[Translations.Settings_UserFolders_UserReportDirectory]));
                stackBuilder.AddComponentParameter(23, "Variant", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Variant>(MudBlazor.Variant.Outlined));
                stackBuilder.AddComponentParameter(24, "Margin", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Margin>(MudBlazor.Margin.Dense));
                // The field displays the current model value; it is a one-way value that only
                // changes through the ValueChanged handler below.
                stackBuilder.AddComponentParameter(25, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string?>(model.UserReportsDir));
                // Hand-built two-way binding: the setter writes the new text into the model and
                // then awaits ValidateFormAsync, so the error flags are updated before the
                // component re-renders after the event.
                stackBuilder.AddComponentParameter(26, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<string?>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string?>((object) this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<string?>((object) this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredBindSetter<string?>((Func<string, System.Threading.Tasks.Task>) (value =>
                {
                    // Assigning before validating matters, because DoValidationAsync reads the
                    // path from the model, not from the event argument.
                    model.UserReportsDir = value;
                    return Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.InvokeAsynchronousDelegate(() => this.ValidateFormAsync());
                }), model.UserReportsDir), model.UserReportsDir))));
                stackBuilder.CloseComponent();
                stackBuilder.AddMarkupContent(27, "\n                ");
                stackBuilder.OpenComponent<MudBlazor.MudText>(28);
                stackBuilder.AddComponentParameter(29, "Color", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Color>(MudBlazor.Color.Error));
                // An empty style string shows the error text; display:none keeps it in the markup
                // but hidden, so a stale message left from an earlier failure stays invisible once
                // the flag is cleared.
                stackBuilder.AddComponentParameter(30, "Style", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(this.IsUserReportsDirError ? "" : "display:none;"));
                stackBuilder.AddAttribute(31, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment) (textBuilder =>
                {
                    // The message is only written when a check fails, and the flag alone decides
                    // whether it is visible.
                    textBuilder.AddContent(32, this.UserReportsDirValidationError);
                }));
                stackBuilder.CloseComponent();
                stackBuilder.CloseElement();
                stackBuilder.AddMarkupContent(33, "\n\n            ");
                stackBuilder.OpenElement(34, "div");
                stackBuilder.AddAttribute(35, "class", "wtm-max-width");
                stackBuilder.OpenComponent<MudBlazor.MudText>(36);
                stackBuilder.AddComponentParameter(37, "Typo", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Typo>(MudBlazor.Typo.body1));
                stackBuilder.AddComponentParameter(38, "Style", "font-weight:600;margin-bottom:0.25rem");
                stackBuilder.AddAttribute(39, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment) (textBuilder =>
                {
                    textBuilder.AddContent(40, Localize[Translations.Settings_UserFolders_Component3dFiles]);
                }));
                stackBuilder.CloseComponent();
                stackBuilder.AddMarkupContent(41, "\n                ");
                stackBuilder.OpenComponent<MudBlazor.MudTextField<string>>(42);
                stackBuilder.AddComponentParameter(43, "Immediate", true);
                stackBuilder.AddComponentParameter(44, "Clearable", true);
                stackBuilder.AddComponentParameter(45, "Placeholder", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Localize[Translations.Settings_UserFolders_Component3dFiles]));
                stackBuilder.AddComponentParameter(46, "Variant", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Variant>(MudBlazor.Variant.Outlined));
                stackBuilder.AddComponentParameter(47, "Margin", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Margin>(MudBlazor.Margin.Dense));
                stackBuilder.AddComponentParameter(48, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string?>(model.Part3DDir));
                // Same binding pattern for the 3D component folder: store the value in Part3DDir,
                // then revalidate every field.
                stackBuilder.AddComponentParameter(49, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<string?>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string?>((object) this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<string?>((object) this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredBindSetter<string?>((Func<string, System.Threading.Tasks.Task>) (value =>
                {
                    model.Part3DDir = value;
                    return Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.InvokeAsynchronousDelegate(() => this.ValidateFormAsync());
                }), model.Part3DDir), model.Part3DDir))));
                stackBuilder.CloseComponent();
                stackBuilder.AddMarkupContent(50, "\n                ");
                stackBuilder.OpenComponent<MudBlazor.MudText>(51);
                stackBuilder.AddComponentParameter(52, "Color", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Color>(MudBlazor.Color.Error));
                // Shown only while Part3DDir names a non-empty path that the existence check did
                // not find.
                stackBuilder.AddComponentParameter(53, "Style", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(this.IsPart3DDirError ? "" : "display:none;"));
                stackBuilder.AddAttribute(54, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment) (textBuilder =>
                {
                    textBuilder.AddContent(55, this.Part3DDirValidationError);
                }));
                stackBuilder.CloseComponent();
                stackBuilder.CloseElement();
                stackBuilder.AddMarkupContent(56, "\n\n            ");
                stackBuilder.OpenElement(57, "div");
                stackBuilder.AddAttribute(58, "class", "wtm-max-width");
                stackBuilder.OpenComponent<MudBlazor.MudText>(59);
                stackBuilder.AddComponentParameter(60, "Typo", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Typo>(MudBlazor.Typo.body1));
                stackBuilder.AddComponentParameter(61, "Style", "font-weight:600;margin-bottom:0.25rem");
                stackBuilder.AddAttribute(62, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment) (textBuilder =>
                {
                    textBuilder.AddContent(63, Localize[Translations.Settings_UserFolders_Tool3dFiles]);
                }));
                stackBuilder.CloseComponent();
                stackBuilder.AddMarkupContent(64, "\n                ");
                stackBuilder.OpenComponent<MudBlazor.MudTextField<string>>(65);
                stackBuilder.AddComponentParameter(66, "Immediate", true);
                stackBuilder.AddComponentParameter(67, "Clearable", true);
                stackBuilder.AddComponentParameter(68, "Placeholder", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Localize[Translations.Settings_UserFolders_Tool3dFiles]));
                stackBuilder.AddComponentParameter(69, "Variant", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Variant>(MudBlazor.Variant.Outlined));
                stackBuilder.AddComponentParameter(70, "Margin", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Margin>(MudBlazor.Margin.Dense));
                stackBuilder.AddComponentParameter(71, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string?>(model.Tool3DDir));
                // Same binding pattern for the 3D tool folder, writing Tool3DDir before
                // revalidating.
                stackBuilder.AddComponentParameter(72, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<string?>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string?>((object) this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<string?>((object) this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredBindSetter<string?>((Func<string, System.Threading.Tasks.Task>) (value =>
                {
                    model.Tool3DDir = value;
                    return Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.InvokeAsynchronousDelegate(() => this.ValidateFormAsync());
                }), model.Tool3DDir), model.Tool3DDir))));
                stackBuilder.CloseComponent();
                stackBuilder.AddMarkupContent(73, "\n                ");
                stackBuilder.OpenComponent<MudBlazor.MudText>(74);
                stackBuilder.AddComponentParameter(75, "Color", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Color>(MudBlazor.Color.Error));
                stackBuilder.AddComponentParameter(76, "Style", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(this.IsTool3DDirError ? "" : "display:none;"));
                stackBuilder.AddAttribute(77, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment) (textBuilder =>
                {
                    textBuilder.AddContent(78, this.Tool3DDirValidationError);
                }));
                stackBuilder.CloseComponent();
                stackBuilder.CloseElement();
                stackBuilder.AddMarkupContent(79, "\n\n            ");
                stackBuilder.OpenElement(80, "div");
                stackBuilder.AddAttribute(81, "class", "wtm-max-width");
                stackBuilder.OpenComponent<MudBlazor.MudText>(82);
                stackBuilder.AddComponentParameter(83, "Typo", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Typo>(MudBlazor.Typo.body1));
                stackBuilder.AddComponentParameter(84, "Style", "font-weight:600;margin-bottom:0.25rem");
                stackBuilder.AddAttribute(85, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment) (textBuilder =>
                {
                    textBuilder.AddContent(86, Localize[Translations.Settings_UserFolders_Catalogs]);
                }));
                stackBuilder.CloseComponent();
                stackBuilder.AddMarkupContent(87, "\n                ");
                stackBuilder.OpenComponent<MudBlazor.MudTextField<string>>(88);
                stackBuilder.AddComponentParameter(89, "Immediate", true);
                stackBuilder.AddComponentParameter(90, "Clearable", true);
                stackBuilder.AddComponentParameter(91, "Placeholder", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Localize[Translations.Settings_UserFolders_Catalogs]));
                stackBuilder.AddComponentParameter(92, "Variant", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Variant>(MudBlazor.Variant.Outlined));
                stackBuilder.AddComponentParameter(93, "Margin", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Margin>(MudBlazor.Margin.Dense));
                stackBuilder.AddComponentParameter(94, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string?>(model.Catalogs));
                // Same binding pattern for the catalogs folder, writing Catalogs before
                // revalidating.
                stackBuilder.AddComponentParameter(95, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<string?>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string?>((object) this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<string?>((object) this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredBindSetter<string?>((Func<string, System.Threading.Tasks.Task>) (value =>
                {
                    model.Catalogs = value;
                    return Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.InvokeAsynchronousDelegate(() => this.ValidateFormAsync());
                }), model.Catalogs), model.Catalogs))));
                stackBuilder.CloseComponent();
                stackBuilder.AddMarkupContent(96, "\n                ");
                stackBuilder.OpenComponent<MudBlazor.MudText>(97);
                stackBuilder.AddComponentParameter(98, "Color", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Color>(MudBlazor.Color.Error));
                // Reads IsCatalogsDirError, which DoValidationAsync sets from the Catalogs
                // property.
                stackBuilder.AddComponentParameter(99, "Style", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(this.IsCatalogsDirError ? "" : "display:none;"));
                stackBuilder.AddAttribute(100, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment) (textBuilder =>
                {
                    textBuilder.AddContent(101, this.CatalogsDirValidationError);
                }));
                stackBuilder.CloseComponent();
                stackBuilder.CloseElement();
                stackBuilder.AddMarkupContent(102, "\n\n            ");
                stackBuilder.OpenElement(103, "div");
                stackBuilder.AddAttribute(104, "class", "wtm-max-width");
                stackBuilder.OpenComponent<MudBlazor.MudText>(105);
                stackBuilder.AddComponentParameter(106, "Typo", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Typo>(MudBlazor.Typo.body1));
                stackBuilder.AddComponentParameter(107, "Style", "font-weight:600;margin-bottom:0.25rem");
                stackBuilder.AddAttribute(108, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment) (textBuilder =>
                {
                    textBuilder.AddContent(109, Localize[Translations.Settings_UserFolders_PresetFilesForTools]);
                }));
                stackBuilder.CloseComponent();
                stackBuilder.AddMarkupContent(110, "\n                ");
                stackBuilder.OpenComponent<MudBlazor.MudTextField<string>>(111);
                stackBuilder.AddComponentParameter(112, "Immediate", true);
                stackBuilder.AddComponentParameter(113, "Clearable", true);
                stackBuilder.AddComponentParameter(114, "Placeholder", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Localize[Translations.Settings_UserFolders_PresetFilesForTools]));
                stackBuilder.AddComponentParameter(115, "Variant", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Variant>(MudBlazor.Variant.Outlined));
                stackBuilder.AddComponentParameter(116, "Margin", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Margin>(MudBlazor.Margin.Dense));
                stackBuilder.AddComponentParameter(117, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string?>(model.PresettingDir));
                // Same binding pattern for the tool preset folder, writing PresettingDir before
                // revalidating.
                stackBuilder.AddComponentParameter(118, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<string?>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string?>((object) this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<string?>((object) this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredBindSetter<string?>((Func<string, System.Threading.Tasks.Task>) (value =>
                {
                    model.PresettingDir = value;
                    return Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.InvokeAsynchronousDelegate(() => this.ValidateFormAsync());
                }), model.PresettingDir), model.PresettingDir))));
                stackBuilder.CloseComponent();
                stackBuilder.AddMarkupContent(119, "\n                ");
                stackBuilder.OpenComponent<MudBlazor.MudText>(120);
                stackBuilder.AddComponentParameter(121, "Color", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Color>(MudBlazor.Color.Error));
                stackBuilder.AddComponentParameter(122, "Style", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(this.IsPresettingDirError ? "" : "display:none;"));
                stackBuilder.AddAttribute(123, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment) (textBuilder =>
                {
                    textBuilder.AddContent(124, this.PresettingDirValidationError);
                }));
                stackBuilder.CloseComponent();
                stackBuilder.CloseElement();
                stackBuilder.AddMarkupContent(125, "\n\n            ");
                stackBuilder.OpenElement(126, "div");
                stackBuilder.AddAttribute(127, "class", "wtm-max-width");
                // This whole block for tool-list presets is rendered with display:none, so its
                // field is never visible, although its binding still writes PresettingToolListDir
                // and triggers validation.
                stackBuilder.AddAttribute(128, "style", "display:none");
                stackBuilder.OpenComponent<MudBlazor.MudText>(129);
                stackBuilder.AddComponentParameter(130, "Typo", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Typo>(MudBlazor.Typo.body1));
                stackBuilder.AddComponentParameter(131, "Style", "font-weight:600;margin-bottom:0.25rem");
                stackBuilder.AddAttribute(132, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment) (textBuilder =>
                {
                    textBuilder.AddContent(133, Localize[Translations.Settings_UserFolders_PresetFilesForToolLists]);
                }));
                stackBuilder.CloseComponent();
                stackBuilder.AddMarkupContent(134, "\n                ");
                stackBuilder.OpenComponent<MudBlazor.MudTextField<string>>(135);
                stackBuilder.AddComponentParameter(136, "Immediate", true);
                stackBuilder.AddComponentParameter(137, "Clearable", true);
                stackBuilder.AddComponentParameter(138, "Placeholder", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Localize[Translations.Settings_UserFolders_PresetFilesForToolLists]));
                stackBuilder.AddComponentParameter(139, "Variant", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Variant>(MudBlazor.Variant.Outlined));
                stackBuilder.AddComponentParameter(140, "Margin", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Margin>(MudBlazor.Margin.Dense));
                stackBuilder.AddComponentParameter(141, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string?>(model.PresettingToolListDir));
                stackBuilder.AddComponentParameter(142, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<string?>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string?>((object) this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<string?>((object) this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredBindSetter<string?>((Func<string, System.Threading.Tasks.Task>) (value =>
                {
                    model.PresettingToolListDir = value;
                    return Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.InvokeAsynchronousDelegate(() => this.ValidateFormAsync());
                }), model.PresettingToolListDir), model.PresettingToolListDir))));
                stackBuilder.CloseComponent();
                stackBuilder.AddMarkupContent(143, "\n                ");
                stackBuilder.OpenComponent<MudBlazor.MudText>(144);
                stackBuilder.AddComponentParameter(145, "Color", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Color>(MudBlazor.Color.Error));
                // IsPresettingToolListsDirError is only ever reset to false in DoValidationAsync,
                // so this error text always stays hidden.
                stackBuilder.AddComponentParameter(146, "Style", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(this.IsPresettingToolListsDirError ? "" : "display:none;"));
                stackBuilder.AddAttribute(147, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment) (textBuilder =>
                {
                    textBuilder.AddContent(148, this.PresettingToolListsDirValidationError);
                }));
                stackBuilder.CloseComponent();
                stackBuilder.CloseElement();
                stackBuilder.AddMarkupContent(149, "\n\n            ");
                stackBuilder.OpenElement(150, "div");
                // The button row aligns the save button to the right under the fields.
                stackBuilder.AddAttribute(151, "class", "wtm-max-width align-right-center");
                stackBuilder.OpenComponent<MudBlazor.MudButton>(152);
                stackBuilder.AddComponentParameter(153, "Variant", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Variant>(MudBlazor.Variant.Filled));
                stackBuilder.AddComponentParameter(154, "Color", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Color>(MudBlazor.Color.Primary));
                stackBuilder.AddComponentParameter(155, "Style", "width:6.25rem");
                // The click handler ignores the mouse event arguments and awaits
                // SaveSettingsAsync, so the component re-renders after the save finishes and the
                // button is re-enabled.
                stackBuilder.AddComponentParameter(156, "OnClick", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>((object) this, (Func<System.Threading.Tasks.Task>) (() => this.SaveSettingsAsync()))));
                // Disabled when any folder is flagged as missing or a save is running; for example
                // a missing catalogs folder makes IsSaveAllowed false and the button greyed out
                // even while _isBusy is false.
                stackBuilder.AddComponentParameter(157, "Disabled", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(!this.IsSaveAllowed || this._isBusy));
                stackBuilder.AddAttribute(158, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment) (buttonBuilder =>
                {
                    buttonBuilder.AddContent(159, Localize[Translations.Settings_Save_Button]);
                }));
                stackBuilder.CloseComponent();
                stackBuilder.CloseElement();
            }));
            // Closes the MudStack and then the outer div, the reverse of the order they were
            // opened.
            loadAsyncBuilder.CloseComponent();
            loadAsyncBuilder.CloseElement();
        })));
        // Closes LoadAsync, balancing the OpenComponent at the start of the tree.
        __builder.CloseComponent();
    }

    /// <summary>
    /// Filled by Blazor dependency injection before the component's lifecycle methods run; the
    /// null! initializer only silences the nullable warning.
    /// </summary>
    [Microsoft.AspNetCore.Components.Inject]
    private ISystemApi SystemApi { get; set; } = null!;

    /// <summary>
    /// One flag per folder field, reset and set by DoValidationAsync; the render tree reads them to
    /// show error text, and IsSaveAllowed combines them.
    /// </summary>
    private bool IsUserReportsDirError { get; set; }
    private bool IsPart3DDirError { get; set; }
    private bool IsTool3DDirError { get; set; }
    private bool IsCatalogsDirError { get; set; }
    private bool IsPresettingDirError { get; set; }
    private bool IsPresettingToolListsDirError { get; set; }

    private bool IsSaveAllowed
    {
        // True only when all six flags are false; one failing folder is enough to block saving.
        get { return !IsUserReportsDirError && !IsPart3DDirError && !IsTool3DDirError && !IsCatalogsDirError && !IsPresettingDirError && !IsPresettingToolListsDirError; }
    }

    /// <summary>
    /// Returns the loaded model or the API errors as an ErrorOr, which is the shape LoadAsync
    /// expects from LoadFunction.
    /// </summary>
    private async Task<ErrorOr.ErrorOr<UserFoldersViewModel>> LoadSettingsAsync()
    {
        // The whole fetch, map and validate chain runs inside LoadingState.DoExecuteAsync, whose
        // result is handed back to LoadAsync unchanged.
        return await LoadingState.DoExecuteAsync(async () =>
            await (await SystemApi.GetUserFoldersAsync())
            .ThenAsync<UserFoldersViewModel>(async userFoldersDto =>
            {
                // Stores the model in the field before validating, because DoValidationAsync reads
                // _userFoldersModel and would fail on null otherwise.
                _userFoldersModel = userFoldersDto.ToViewModel();
                // Validating right after load means folders that no longer exist are flagged as
                // soon as the form first appears, before any edit.
                await ValidateFormAsync();
                // Returns the same instance kept in the field, so the form edits and the
                // validation and save code share one object.
                return _userFoldersModel;
            })
            .Else(errors =>
            {
                // The failure is logged with a fixed message; the errors themselves are passed on
                // so LoadAsync receives the failed result rather than a model.
                LogError("Failed to load user folders");
                return errors;
            })
        );
    }

    /// <summary>
    /// Messages start empty and are only overwritten on a failed check; they are never cleared, and
    /// visibility is controlled solely by the matching flag.
    /// </summary>
    private string UserReportsDirValidationError { get; set; } = string.Empty;
    private string Part3DDirValidationError { get; set; } = string.Empty;
    private string Tool3DDirValidationError { get; set; } = string.Empty;
    private string CatalogsDirValidationError { get; set; } = string.Empty;
    private string PresettingDirValidationError { get; set; } = string.Empty;
    private string PresettingToolListsDirValidationError { get; set; } = string.Empty;

    /// <summary>
    /// Runs the folder checks and returns whether saving is allowed; callers that only need the
    /// side effects, such as the field bindings and SaveSettingsAsync, ignore the returned bool.
    /// </summary>
    private async Task<bool> ValidateFormAsync()
    {
        // On WebAssembly each check is a remote API call, so the checks run inside
        // LoadingState.DoExecuteAsync; on other hosts they go straight to the local file system.
        if (AppContext.IsWasm)
        {
            await LoadingState.DoExecuteAsync(async () =>
            {
                await DoValidationAsync();
                // The wrapper expects a result value, so Result.Success is returned only to
                // satisfy it; the real outcome lives in the error flags.
                return Result.Success;
            });
        }
        else
        {
            // The non-browser path runs the same checks directly, without the loading wrapper.
            await DoValidationAsync();
        }

        // Read after the checks finish, so it reflects the flags just computed.
        return IsSaveAllowed;
    }

    /// <summary>
    /// Resets each flag before checking its folder, so a path that was fixed since the last run
    /// loses its error; the checks run one after another, not in parallel.
    /// </summary>
    private async Task DoValidationAsync()
    {
        IsUserReportsDirError = false;
        // Empty or whitespace paths skip the check and stay valid: for "   " IsNullOrWhiteSpace is
        // true, so CheckFileExistsAsync is never called and the flag stays false.
        if (!string.IsNullOrWhiteSpace(_userFoldersModel!.UserReportsDir)
            && !await CheckFileExistsAsync(_userFoldersModel.UserReportsDir))
        {
            IsUserReportsDirError = true;
            // All folders share one not-found message, written into this field's own message
            // property.
            UserReportsDirValidationError = Localize[Translations.Settings_UserFolders_FolderNotFound];
        }

        // The Part3DDir check follows the same rule: reset, then flag only a non-empty path that
        // is not found.
        IsPart3DDirError = false;
        if (!string.IsNullOrWhiteSpace(_userFoldersModel.Part3DDir)
            && !await CheckFileExistsAsync(_userFoldersModel.Part3DDir))
        {
            IsPart3DDirError = true;
            Part3DDirValidationError = Localize[Translations.Settings_UserFolders_FolderNotFound];
        }

        // Tool3DDir is checked in the same way.
        IsTool3DDirError = false;
        if (!string.IsNullOrWhiteSpace(_userFoldersModel.Tool3DDir)
            && !await CheckFileExistsAsync(_userFoldersModel.Tool3DDir))
        {
            IsTool3DDirError = true;
            Tool3DDirValidationError = Localize[Translations.Settings_UserFolders_FolderNotFound];
        }

        // Catalogs is checked in the same way and feeds IsCatalogsDirError.
        IsCatalogsDirError = false;
        if (!string.IsNullOrWhiteSpace(_userFoldersModel.Catalogs)
            && !await CheckFileExistsAsync(_userFoldersModel.Catalogs))
        {
            IsCatalogsDirError = true;
            CatalogsDirValidationError = Localize[Translations.Settings_UserFolders_FolderNotFound];
        }

        // PresettingDir is checked in the same way; it is the last folder that gets an existence
        // check.
        IsPresettingDirError = false;
        if (!string.IsNullOrWhiteSpace(_userFoldersModel.PresettingDir)
            && !await CheckFileExistsAsync(_userFoldersModel.PresettingDir))
        {
            IsPresettingDirError = true;
            PresettingDirValidationError = Localize[Translations.Settings_UserFolders_FolderNotFound];
        }

        // The tool-list flag is only reset, with no check of PresettingToolListDir, so it never
        // blocks saving.
        IsPresettingToolListsDirError = false;
    }

    /// <summary>
    /// Answers whether a path exists, mapping every failure to false, so an unreachable check
    /// counts as a missing folder and blocks saving.
    /// </summary>
    private async Task<bool> CheckFileExistsAsync(string path)
    {
        // In the browser the local file system is not available, so the existence check is
        // delegated to SystemApi.
        if (AppContext.IsWasm)
        {
            // Any successful response becomes true and any error becomes false, so the outcome
            // depends only on whether the API call reports an error.
            var browserResult = (await SystemApi.CheckUserFolderExists(path, CancellationToken))
                .Then(_ => true)
                .Else(_ => false);
            // After Else supplies a fallback the result always carries a value, so reading Value
            // here yields either true or false.
            return browserResult.Value;
        }

        // Path.Exists is true for an existing file or directory; Protect wraps the call in an
        // ErrorOr tagged with ErrorType.Unexpected, and Else turns any such error into false.
        var result = path
            .Protect<string, bool>(_ => Path.Exists(path), ErrorType.Unexpected)
            .Then(result => result)
            .Else(_ => false);
        // As in the browser branch, Value is always set once Else has run, so the method returns a
        // plain bool on both hosts.
        return result.Value;
    }

    /// <summary>
    /// Saves only after a fresh validation, since the folders may have changed on disk since the
    /// last edit; the outcome is logged and not shown in the form.
    /// </summary>
    private async Task SaveSettingsAsync()
    {
        // The bool result is ignored here; the flags it updated are read through IsSaveAllowed
        // instead.
        await ValidateFormAsync();

        // A failed check ends the method before the API is called, and the error texts from
        // validation stay visible.
        if (!IsSaveAllowed)
        {
            return;
        }

        // Set before the update call so the save button renders disabled until the call returns.
        _isBusy = true;

        (await LoadingState.DoExecuteAsync(async () =>
            await SystemApi.UpdateUserFoldersAsync(_userFoldersModel!.ToDto(), CancellationToken)))
            .Switch(
                _ => LogInfo("User folders successfully saved"),
                error => LogError("Failed to save user folders"));

        // Cleared after logging either outcome; the save button is enabled again on the next
        // render if the form is still valid.
        _isBusy = false;
    }
}
