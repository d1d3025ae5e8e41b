/*
 * A login page built by hand with RenderTreeBuilder. It first loads the system settings through a
 * LoadAsync wrapper, then shows either a username/password form or a Windows login button. In WASM
 * mode it calls IAuthenticationService itself and navigates on success. Otherwise it posts plain
 * HTML forms to the /api/login endpoints. On first render it reads the error and username query
 * parameters, so a visit that arrives with them shows the failure message and refills the name.
 * All branches share Model, _isProcessing, _useWindowsAuth and _isWindowsAuthAllowed, and these
 * fields are read again on every render.
 */
using System.Collections.Specialized;
using System.Linq.Expressions;
using System.Web;
using Blazored.FluentValidation;
using ErrorOr;
using MudBlazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;

using Microsoft.JSInterop;
using LanriNor.Mobile.Client.Application.Features;
using LanriNor.Mobile.Client.Application.Features.RemoteApis;
using LanriNor.Mobile.Client.Application.Pocos.Authentication;
using LanriNor.Mobile.Client.Components;
using LanriNor.Mobile.Client.Domain.Localization;
using LanriNor.Mobile.Client.Infrastructure.Authentication;
using LanriNor.Mobile.Shared;
using LanriNor.Mobile.Shared.Domain.Dtos.System;

namespace LanriNor.Mobile.Client.UI.Pages.Authentication;

/// <summary>
/// The component has no .razor markup, so BuildRenderTree below is the whole UI and every branch is
/// chosen at render time from the fields.
/// </summary>
public class Login : ComponentBase
{
    #region Dependencies

    [Inject]
    private NavigationManager NavigationMgr { get; set; } = default!;
    [Inject]
    private IStringLocalizer<Translations> Localize { get; set; } = default!;
    [Inject]
    private IAuthenticationService AuthenticationService { get; set; } = default!;
    [Inject]
    private IApplicationContext AppContext { get; set; } = default!;
    [Inject]
    private ISystemApi SystemApi { get; set; } = default!;
    [Inject]
    private IJSRuntime JS { get; set; } = default!;
    [Inject]
    private ISnackbar Snackbar { get; init; } = default!;

    #endregion

    /// <summary>
    /// Set only by the MudSwitch callback; it picks between the credential form and the Windows
    /// login branch on the next render.
    /// </summary>
    private bool _useWindowsAuth = false;
    /// <summary>
    /// Set only around the awaited call in DoAuthenticationAsync, so only the WASM paths disable
    /// the buttons and show the spinner; the form POST paths never change it.
    /// </summary>
    private bool _isProcessing = false;
    /// <summary>
    /// Shared by both credential forms; in server mode the hidden inputs copy Username and Password
    /// from it at render time.
    /// </summary>
    private LoginViewModel Model { get; set; } = new();
    /// <summary>
    /// Starts true so the switch can appear before settings arrive; GetSettingsAsync overwrites it
    /// with the server's WindowsLogin flag.
    /// </summary>
    private bool _isWindowsAuthAllowed = true;
    private string _copyRightText = "All rights reserved @LanriNor AG";

    /// <summary>
    /// Assigned only by the reference capture in RenderServerLoginForm, so it stays null in WASM
    /// mode and while the Windows branch is shown.
    /// </summary>
    private EditForm? _editForm;

    #region Methods

    /// <summary>
    /// Runs once after the first render and reads state from the current URL, which can hold an
    /// error and a prefilled username.
    /// </summary>
    protected override void OnAfterRender(bool firstRender)
    {

        if (firstRender)
        {
            // Example: for a URI ending in "?error=1&username=user1", the error is "1" and
            // Model.Username becomes "user1"; a missing key yields an empty string.
            NameValueCollection queryParams = HttpUtility.ParseQueryString(NavigationMgr.ToAbsoluteUri(NavigationMgr.Uri).Query);
            var loginErrorFromApi = queryParams["error"] ?? string.Empty;
            Model.Username = queryParams["username"] ?? string.Empty;

            // Any non-empty error value shows the same localized failure message; the value itself
            // is never displayed.
            if (!string.IsNullOrEmpty(loginErrorFromApi))
            {
                DisplayLoginErrorNotification();
            }
            // Model.Username was changed after the first render, so a further render is needed for
            // the text field and hidden input to show it.
            StateHasChanged();
        }
        base.OnAfterRender(firstRender);
    }

    /// <summary>
    /// Handles OnValidSubmit, so it runs only after the EditForm's validation (including
    /// FluentValidationValidator) has passed.
    /// </summary>
    private async Task SubmitForm_WasmUserAuth(EditContext context)
    {
        await DoAuthenticationAsync(async () =>
            await AuthenticationService.AuthenticateUserAsync(Model.Username, Model.Password));
    }

    /// <summary>
    /// Uses CancellationToken.None, so navigating away does not cancel the Windows authentication
    /// request.
    /// </summary>
    private async Task OnBtnWindowsLoginHandlerAsync()
    {
        await DoAuthenticationAsync(async () =>
            await AuthenticationService.AuthenticateUserByWindowsAsync(CancellationToken.None));
    }

    /// <summary>
    /// Only shows a snackbar error that stays visible for
    /// SysConsts.NotificatonErrorVisibleTimeInMs; nothing else is recorded.
    /// </summary>
    private void LogError(string message)
    {
        Snackbar.Add(message, severity: Severity.Error, options =>
        {
            options.VisibleStateDuration = SysConsts.NotificatonErrorVisibleTimeInMs;
        }, key: null);
    }
    private void DisplayLoginErrorNotification()
    {
        LogError(Localize[Translations.Messages_LoginFailed_Message]);
    }

    /// <summary>
    /// Shared by both WASM login paths: it marks the page as busy, runs the supplied call, and then
    /// either shows the failure message or navigates. The returnUrl is read before the await, from
    /// the URL the page had when the call started.
    /// </summary>
    private async Task DoAuthenticationAsync(Func<Task<ParsedTokenData>> authFunc)
    {
        _isProcessing = true;

        NameValueCollection queryParams = HttpUtility.ParseQueryString(NavigationMgr.ToAbsoluteUri(NavigationMgr.Uri).Query);
        var returnUrl = queryParams["returnUrl"] ?? string.Empty;

        var result = await authFunc.Invoke();

        _isProcessing = false;

        // Failure is detected only by an empty or whitespace AccessToken in the returned
        // ParsedTokenData; nothing else in the result is checked.
        if (string.IsNullOrWhiteSpace(result.AccessToken))
        {
            DisplayLoginErrorNotification();
        }
        else
        {
            // Falls back to the default landing page when returnUrl is missing or does not resolve
            // to the app's own scheme and server.
            if (string.IsNullOrEmpty(returnUrl) || !TryGetLocalUri(returnUrl, out var localReturnUri))
            {
                // The default landing route depends on the hosting mode: "/client" for WASM,
                // "/light" otherwise.
                NavigationMgr.NavigateTo(AppContext.IsWasm ? "/client" : "/light", forceLoad: false, replace: false);
            }
            else
            {
                NavigationMgr.NavigateTo(localReturnUri.AbsoluteUri, forceLoad: false, replace: false);
            }
        }
    }

    private bool TryGetLocalUri(string url, out Uri localUri)
    {
        var baseUri = new Uri(NavigationMgr.BaseUri);
        if (Uri.TryCreate(baseUri, url, out var target)
            && Uri.Compare(target, baseUri, UriComponents.SchemeAndServer, UriFormat.Unescaped, StringComparison.OrdinalIgnoreCase) == 0)
        {
            localUri = target;
            return true;
        }

        localUri = baseUri;
        return false;
    }

    private void OnLoginNameChanged()
    {
        StateHasChanged();
    }

    private void OnPasswordChanged()
    {
        StateHasChanged();
    }

    /// <summary>
    /// Then runs its lambda only on success, so _isWindowsAuthAllowed changes only when settings
    /// load; an error result is returned to LoadAsync unchanged.
    /// </summary>
    private async Task<ErrorOr<SettingsDto>> GetSettingsAsync()
    {
        return (await SystemApi.GetSettingsAsync(CancellationToken.None))
            .Then(settings =>
                {
                    _isWindowsAuthAllowed = settings.WindowsLogin;
                    return settings;
                }
            );
    }

    /// <summary>
    /// Validates the captured EditForm before handing the HTML form with id "loginForm" to the
    /// JavaScript function doFormSubmit; if validation fails, no POST is made.
    /// </summary>
    private async Task OnServerFormSubmitAsync()
    {
        if (_editForm!.EditContext!.Validate())
            await JS.InvokeVoidAsync("doFormSubmit", "loginForm");
    }

    #endregion

    #region Rendering

    /// <summary>
    /// Everything visible is the ChildContent of LoadAsync, fed by GetSettingsAsync as its
    /// LoadFunction.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<LoadAsync<SettingsDto>>(0);
        builder.AddComponentParameter(1, "LoadFunction", new Func<Task<ErrorOr<SettingsDto>>>(GetSettingsAsync));
        // The loaded SettingsDto is ignored here; the page sees settings only through the
        // _isWindowsAuthAllowed field that GetSettingsAsync sets.
        builder.AddComponentParameter(2, "ChildContent", (RenderFragment<SettingsDto>)(loaderContext => RenderLoginContent));
        builder.CloseComponent();
    }

    /// <summary>
    /// Sequence numbers passed to the builder are spread over this method and its helpers in
    /// separate ranges; they must stay unique and constant per source position so Blazor's diffing
    /// matches elements correctly.
    /// </summary>
    private void RenderLoginContent(RenderTreeBuilder builder)
    {
        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", "login-container");
        builder.AddMarkupContent(5, "<div class=\"login-layout-empty-row\"></div>\n        ");
        builder.AddMarkupContent(6, "<div class=\"align-center-center\"><img class=\"login-avatar\" src=\"./_content/LanriNor.Mobile.Client.UI/assets/avatar.png\"></div>\n        <div class=\"login-layout-empty-half-row\"></div>");

        // Three layouts are possible: the WASM credential form, the server credential form, or the
        // Windows login branch, which itself splits by IsWasm.
        if (!_useWindowsAuth)
        {
            if (AppContext.IsWasm)
                RenderWasmLoginForm(builder);
            else
                RenderServerLoginForm(builder);
        }
        else
        {
            RenderWindowsLogin(builder);
        }

        builder.AddMarkupContent(170, "<div class=\"login-layout-empty-row\"></div>");

        // The switch appears only when the server allows Windows login; when hidden,
        // _useWindowsAuth keeps whatever value it last had.
        if (_isWindowsAuthAllowed)
        {
            builder.OpenElement(171, "div");
            builder.AddAttribute(172, "class", "login-switch-layout");
            builder.OpenComponent<MudSwitch<bool>>(173);
            builder.AddComponentParameter(174, "Disabled", _isProcessing);
            builder.AddComponentParameter(175, "Color", Color.Primary);
            builder.AddComponentParameter(176, "Value", _useWindowsAuth);
            // An EventCallback created with this as receiver re-renders the component after the
            // handler, which swaps the form shown below.
            builder.AddComponentParameter(177, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => { _useWindowsAuth = value; }));
            builder.CloseComponent();
            builder.OpenElement(179, "p");
            builder.AddContent(180, Localize[Translations.Login_Label_UseWindowAuth].Value);
            builder.CloseElement();
            builder.CloseElement();
        }

        builder.AddMarkupContent(181, "<div class=\"login-layout-empty-row\"></div>\n        <div class=\"login-divider\"></div>\n        <div class=\"login-layout-empty-row\"></div>\n        <div class=\"login-layout-empty-row\"></div>\n        ");
        builder.OpenElement(182, "div");
        builder.AddAttribute(183, "class", "login-footer-layout");
        builder.AddMarkupContent(184, "<img class=\"login-footer-img\" src=\"./_content/LanriNor.Mobile.Client.Components/assets/wt_logo.svg\">\n            ");
        builder.OpenElement(185, "p");
        builder.AddAttribute(186, "class", "login-footer-paragragh");
        builder.AddContent(187, _copyRightText);
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// An EditForm whose submit button runs validation and then SubmitForm_WasmUserAuth through
    /// OnValidSubmit.
    /// </summary>
    private void RenderWasmLoginForm(RenderTreeBuilder builder)
    {
        builder.OpenComponent<EditForm>(7);
        builder.AddComponentParameter(8, "Model", Model);
        builder.AddComponentParameter(9, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, SubmitForm_WasmUserAuth));
        builder.AddComponentParameter(10, "ChildContent", (RenderFragment<EditContext>)(context => formBuilder =>
        {
            // Callbacks only store the values; the EventCallback itself triggers the re-render
            // that updates the bound fields.
            RenderCredentialFields(formBuilder,
                EventCallback.Factory.Create<string>(this, value => { Model.Username = value; }),
                EventCallback.Factory.Create<string>(this, value => { Model.Password = value; }));

            formBuilder.OpenElement(49, "div");
            formBuilder.AddAttribute(50, "style", "margin-top:1rem");
            formBuilder.OpenComponent<MudButton>(51);
            formBuilder.AddComponentParameter(52, "ButtonType", ButtonType.Submit);
            formBuilder.AddComponentParameter(53, "Variant", Variant.Filled);
            formBuilder.AddComponentParameter(54, "FullWidth", true);
            formBuilder.AddComponentParameter(55, "Class", "login-button");
            formBuilder.AddComponentParameter(56, "Disabled", _isProcessing);
            formBuilder.AddComponentParameter(57, "ChildContent", (RenderFragment)RenderLoginButtonContent);
            formBuilder.CloseComponent();
            formBuilder.CloseElement();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// The outer EditForm has no submit handler and is used only for validation through the
    /// captured _editForm. The credentials reach the server as hidden inputs of the inner HTML
    /// form, which is posted by script.
    /// </summary>
    private void RenderServerLoginForm(RenderTreeBuilder builder)
    {
        builder.OpenComponent<EditForm>(64);
        builder.AddComponentParameter(65, "Model", Model);
        builder.AddComponentParameter(66, "ChildContent", (RenderFragment<EditContext>)(context => formBuilder =>
        {
            // Each change also calls StateHasChanged, so the hidden inputs below carry the latest
            // typed values when the form is posted.
            RenderCredentialFields(formBuilder,
                EventCallback.Factory.Create<string>(this, value => { Model.Username = value; OnLoginNameChanged(); }),
                EventCallback.Factory.Create<string>(this, value => { Model.Password = value; OnPasswordChanged(); }));

            formBuilder.OpenElement(105, "div");
            formBuilder.AddAttribute(106, "style", "margin-top:1rem");
            formBuilder.OpenElement(107, "form");
            formBuilder.AddAttribute(108, "id", "loginForm");
            formBuilder.AddAttribute(109, "method", "post");
            // BaseUrl is concatenated without URL encoding, and the wasm flag is lowercased, so
            // here it reads "&wasm=false".
            formBuilder.AddAttribute(110, "action", "/api/login?returnUrl=" + AppContext.BaseUrl + "&wasm=" + AppContext.IsWasm.ToString().ToLower());
            formBuilder.AddAttribute(111, "class", "wtm-max-width");

            formBuilder.OpenElement(112, "input");
            formBuilder.AddAttribute(113, "type", "hidden");
            formBuilder.AddAttribute(114, "name", "Username");
            formBuilder.AddAttribute(115, "value", Model.Username);
            formBuilder.CloseElement();

            formBuilder.OpenElement(117, "input");
            formBuilder.AddAttribute(118, "type", "hidden");
            formBuilder.AddAttribute(119, "name", "Password");
            formBuilder.AddAttribute(120, "value", Model.Password);
            formBuilder.CloseElement();

            formBuilder.OpenComponent<MudButton>(122);
            formBuilder.AddComponentParameter(123, "Variant", Variant.Filled);
            formBuilder.AddComponentParameter(124, "FullWidth", true);
            formBuilder.AddComponentParameter(125, "Class", "login-button");
            formBuilder.AddComponentParameter(126, "Disabled", _isProcessing);
            // Not a submit button; the click goes to OnServerFormSubmitAsync, which validates
            // before the POST.
            formBuilder.AddComponentParameter(127, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnServerFormSubmitAsync));
            formBuilder.AddComponentParameter(128, "ChildContent", (RenderFragment)RenderLoginButtonContent);
            formBuilder.CloseComponent();

            formBuilder.CloseElement();
            formBuilder.CloseElement();
        }));
        // Captures the EditForm instance so OnServerFormSubmitAsync can reach its EditContext.
        builder.AddComponentReferenceCapture(135, value => _editForm = (EditForm)value);
        builder.CloseComponent();
    }

    /// <summary>
    /// Renders the validator and both input fields for either form; the caller supplies the change
    /// callbacks, which lets server mode add its re-render step.
    /// </summary>
    private void RenderCredentialFields(RenderTreeBuilder builder, EventCallback<string> usernameChanged, EventCallback<string> passwordChanged)
    {
        // Attaches FluentValidation to the cascading EditContext of the enclosing EditForm, so
        // Validate and OnValidSubmit both use its rules.
        builder.OpenComponent<FluentValidationValidator>(11);
        builder.CloseComponent();

        builder.OpenElement(13, "div");
        builder.OpenComponent<MudText>(14);
        builder.AddComponentParameter(15, "Typo", Typo.body2);
        builder.AddComponentParameter(16, "Style", "font-weight:600;margin-bottom:0.25rem");
        builder.AddComponentParameter(17, "ChildContent", (RenderFragment)(labelBuilder =>
        {
            labelBuilder.AddContent(18, Localize[Translations.Login_Label_Username].Value);
            labelBuilder.AddMarkupContent(19, " *\n                        ");
        }));
        builder.CloseComponent();
        builder.OpenComponent<MudTextField<string>>(21);
        builder.AddComponentParameter(22, "Placeholder", Localize[Translations.Login_Input_Username_Placeholder].Value);
        builder.AddComponentParameter(23, "MaxLength", 50);
        // Immediate makes ValueChanged fire on every keystroke rather than on blur, which keeps
        // Model and the hidden inputs current.
        builder.AddComponentParameter(24, "Immediate", true);
        builder.AddComponentParameter(25, "Variant", Variant.Outlined);
        builder.AddComponentParameter(26, "Margin", Margin.Dense);
        builder.AddComponentParameter(27, "Class", "login-form-username");
        builder.AddComponentParameter(28, "Value", Model.Username);
        builder.AddComponentParameter(29, "ValueChanged", usernameChanged);
        // For ties the field to the EditContext, so the validator's message shows under it.
        builder.AddComponentParameter(30, "For", (Expression<Func<string>>)(() => Model.Username));
        builder.CloseComponent();
        builder.CloseElement();

        builder.OpenElement(31, "div");
        builder.OpenComponent<MudText>(32);
        builder.AddComponentParameter(33, "Typo", Typo.body2);
        builder.AddComponentParameter(34, "Style", "font-weight:600;margin-bottom:0.25rem");
        builder.AddComponentParameter(35, "ChildContent", (RenderFragment)(labelBuilder =>
        {
            labelBuilder.AddContent(36, Localize[Translations.Login_Label_Password].Value);
        }));
        builder.CloseComponent();
        // Unlike the username field, no For expression is passed here.
        builder.OpenComponent<MudTextField<string>>(38);
        builder.AddComponentParameter(39, "Placeholder", "***************");
        builder.AddComponentParameter(40, "MaxLength", 50);
        builder.AddComponentParameter(41, "Immediate", true);
        builder.AddComponentParameter(42, "InputType", InputType.Password);
        builder.AddComponentParameter(43, "Variant", Variant.Outlined);
        builder.AddComponentParameter(44, "Margin", Margin.Dense);
        builder.AddComponentParameter(45, "Class", "login-form-password");
        builder.AddComponentParameter(46, "Value", Model.Password);
        builder.AddComponentParameter(47, "ValueChanged", passwordChanged);
        builder.CloseComponent();
        builder.CloseElement();

        builder.AddMarkupContent(48, "\n\n                    <div></div>\n\n                    ");
    }

    /// <summary>
    /// In WASM mode a button calls OnBtnWindowsLoginHandlerAsync. Otherwise a form with no fields
    /// is posted as text/plain to /api/login/windows, with the same returnUrl and wasm query as the
    /// credential form.
    /// </summary>
    private void RenderWindowsLogin(RenderTreeBuilder builder)
    {
        builder.AddMarkupContent(136, "<div class=\"login-layout-empty-row\"></div>\n            ");
        builder.OpenElement(137, "div");
        builder.AddAttribute(138, "style", "display:flex;justify-content:center");

        if (AppContext.IsWasm)
        {
            builder.OpenComponent<MudButton>(139);
            builder.AddComponentParameter(140, "Variant", Variant.Filled);
            builder.AddComponentParameter(141, "FullWidth", true);
            builder.AddComponentParameter(142, "Class", "login-button");
            builder.AddComponentParameter(143, "Disabled", _isProcessing);
            builder.AddComponentParameter(144, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnBtnWindowsLoginHandlerAsync));
            builder.AddComponentParameter(145, "ChildContent", (RenderFragment)RenderLoginButtonContent);
            builder.CloseComponent();
        }
        else
        {
            builder.OpenElement(152, "form");
            builder.AddAttribute(153, "method", "post");
            builder.AddAttribute(154, "action", "/api/login/windows?returnUrl=" + AppContext.BaseUrl + "&wasm=" + AppContext.IsWasm.ToString().ToLower());
            builder.AddAttribute(155, "enctype", "text/plain");
            builder.AddAttribute(156, "class", "wtm-max-width");
            builder.OpenComponent<MudButton>(157);
            builder.AddComponentParameter(158, "ButtonType", ButtonType.Submit);
            builder.AddComponentParameter(159, "Variant", Variant.Filled);
            builder.AddComponentParameter(160, "FullWidth", true);
            builder.AddComponentParameter(161, "Class", "login-button");
            builder.AddComponentParameter(162, "Disabled", _isProcessing);
            builder.AddComponentParameter(163, "ChildContent", (RenderFragment)RenderLoginButtonContent);
            builder.CloseComponent();
            builder.CloseElement();
        }

        builder.CloseElement();
    }

    /// <summary>
    /// Used by every login button; the spinner appears only while _isProcessing is true, and the
    /// localized label is always rendered.
    /// </summary>
    private void RenderLoginButtonContent(RenderTreeBuilder builder)
    {
        if (_isProcessing)
        {
            builder.OpenComponent<MudProgressCircular>(58);
            builder.AddComponentParameter(59, "Size", Size.Small);
            builder.AddComponentParameter(60, "Indeterminate", true);
            builder.AddComponentParameter(61, "Color", Color.Default);
            builder.AddComponentParameter(62, "Class", "mr-2");
            builder.CloseComponent();
        }
        builder.AddContent(63, Localize[Translations.Login_LoginButton_Text].Value);
    }

    #endregion
}
