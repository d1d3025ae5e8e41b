/*
 * Shows a modal dialog in which the user chooses between a self-signed certificate and one picked
 * from the machine's personal certificate store, and writes the choice into the
 * `CertificateSettings` passed in by the parent. The render tree is built by hand:
 * `BuildRenderTree` wraps `BuildDialogContent`, which hosts an `EditForm` whose body is
 * `BuildFormContent`. That form shows `BuildCertificateTable` when the store option is chosen.
 * Picking a row copies its thumbprint into `Settings`. Submitting runs `Validate`, and when it
 * passes the dialog hides itself and raises `OnClose`.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using MudBlazor;
using System.Security.Cryptography.X509Certificates;
using LanriNor.Mobile.Client.Components;
using LanriNor.Mobile.Client.Domain.Localization;
using LanriNor.Mobile.Client.Starter.Application.Data;
using LanriNor.Mobile.Shared;
using LanriNor.Mobile.Shared.Infrastructure;

namespace LanriNor.Mobile.Client.Starter.Components.CertificateAdmin;

/// <summary>
/// The UI is built in C# through `RenderTreeBuilder`. Each nested `RenderFragment` lambda starts
/// its own sequence numbers at 0.
/// </summary>
public class CertificateComponent : ComponentBase
{
    /// <summary>
    /// Always emitted, even while the dialog is hidden. The `radio-item` class styles both radios,
    /// and the `selected` class is the one `SelectedRowClassFunc` hands to the table rows.
    /// </summary>
    private const string Styles = "<style>\n    .radio-item {\n        display: block;\n        height: 1.875rem;\n        line-height: 1.875rem;\n        font-weight: normal;\n    }\n\n    .selected {\n        background-color: #1E88E5 !important;\n    }\n\n        .selected > td {\n            color: white !important;\n        }\n\n            .selected > td .mud-input {\n                color: white !important;\n            }\n</style>";

    /// <summary>
    /// Each entry pairs a translation key with a function that pulls a cell value from a
    /// certificate. The header and row templates both loop over this array, so its order sets the
    /// column order and keeps headers lined up with cells.
    /// </summary>
    private static readonly (string Key, Func<X509Certificate2, object?> Value)[] Columns =
    [
        (Translations.Starter_Certificate_FriendlyName_Column, c => c.FriendlyName),
        (Translations.Starter_Certificate_Subject_Column, c => c.Subject),
        (Translations.Starter_Certificate_Issuer_Column, c => c.Issuer),
        (Translations.Starter_Certificate_SerialNumber_Column, c => c.SerialNumber),
        (Translations.Starter_Certificate_ValidFrom_Column, c => c.NotBefore),
        (Translations.Starter_Certificate_ValidTo_Column, c => c.NotAfter),
        (Translations.Starter_Certificate_HasPrivateKey_Column, c => c.HasPrivateKey),
        (Translations.Starter_Certificate_Version_Column, c => c.Version),
        (Translations.Starter_Certificate_Archived_Column, c => c.Archived),
        (Translations.Starter_Certificate_Thumbprint_Column, c => c.Thumbprint),
    ];

    private X509Certificate2? _selectedCertificate;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // `_isVisible` starts true and is set false only after a valid submit, so the overlay is
        // dropped on the render that follows.
        if (_isVisible)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "certificate-modal-overlay");
            builder.OpenComponent<MudPaper>(2);
            builder.AddComponentParameter(3, "Elevation", 8);
            builder.AddComponentParameter(4, "Class", "certificate-modal-content");
            // The paper's child content is the method group `BuildDialogContent`, cast to a
            // fragment.
            builder.AddAttribute(5, "ChildContent", (RenderFragment)BuildDialogContent);
            builder.CloseComponent();
            builder.CloseElement();
        }

        builder.AddMarkupContent(6, Styles);
    }

    private void BuildDialogContent(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudText>(0);
        builder.AddComponentParameter(1, "Typo", Typo.h6);
        builder.AddComponentParameter(2, "Class", "mb-4");
        builder.AddAttribute(3, "ChildContent", (RenderFragment)(b => b.AddContent(0, Localize[Translations.Starter_Certificate_Title].Value)));
        builder.CloseComponent();

        builder.OpenComponent<EditForm>(4);
        // The form model is the same `Settings` instance the parent passed, so the edits below
        // change the parent's object directly.
        builder.AddComponentParameter(5, "Model", Settings);
        // `OnFormFinishHandler` runs only when the `EditForm` validation passes. It then runs this
        // component's own `Validate` check.
        builder.AddComponentParameter(6, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, OnFormFinishHandler));
        // The form context is ignored, and every render yields the same `BuildFormContent`
        // fragment.
        builder.AddAttribute(7, "ChildContent", (RenderFragment<EditContext>)(context => BuildFormContent));
        builder.CloseComponent();
    }

    private void BuildFormContent(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "style", "font-weight:bold; margin-bottom: 0.5rem;");
        builder.OpenComponent<MudText>(2);
        builder.AddAttribute(3, "ChildContent", (RenderFragment)(b => b.AddContent(0, Localize[Translations.Starter_Certificate_Type_Header].Value)));
        builder.CloseComponent();
        builder.CloseElement();

        builder.OpenComponent<MudRadioGroup<bool>>(4);
        builder.AddComponentParameter(5, "Value", Settings.UseSelfSignedCertificate);
        // Sets the flag first and then clears the table selection, so a row highlighted under one
        // mode is not carried into the next.
        builder.AddComponentParameter(6, "ValueChanged", EventCallback.Factory.Create<bool>(this, value =>
        {
            Settings.UseSelfSignedCertificate = value;
            OnCertificateTypeChanged();
        }));
        builder.AddAttribute(7, "ChildContent", (RenderFragment)(b =>
        {
            b.OpenComponent<MudRadio<bool>>(0);
            b.AddComponentParameter(1, "Value", true);
            b.AddComponentParameter(2, "Color", Color.Primary);
            b.AddComponentParameter(3, "Class", "radio-item");
            b.AddAttribute(4, "ChildContent", (RenderFragment)(r => r.AddContent(0, Localize[Translations.Starter_Certificate_SelfSigned_Option].Value)));
            b.CloseComponent();

            b.OpenComponent<MudRadio<bool>>(5);
            b.AddComponentParameter(6, "Value", false);
            b.AddComponentParameter(7, "Color", Color.Primary);
            b.AddComponentParameter(8, "Class", "radio-item");
            b.AddAttribute(9, "ChildContent", (RenderFragment)(r => r.AddContent(0, Localize[Translations.Starter_Certificate_FromStore_Option].Value)));
            b.CloseComponent();
        }));
        builder.CloseComponent();

        builder.OpenComponent<DisplayIf>(8);
        // `Show` is true only when the store option is chosen, so the table is tied to that mode.
        builder.AddComponentParameter(9, "Show", !Settings.UseSelfSignedCertificate);
        builder.AddAttribute(10, "ChildContent", (RenderFragment)BuildCertificateTable);
        builder.CloseComponent();

        builder.OpenElement(11, "div");
        builder.AddAttribute(12, "class", "mt-4");
        builder.OpenComponent<MudButton>(13);
        builder.AddComponentParameter(14, "Variant", Variant.Filled);
        builder.AddComponentParameter(15, "Color", Color.Primary);
        // A submit button, so clicking it goes through the `EditForm` and reaches
        // `OnFormFinishHandler`.
        builder.AddComponentParameter(16, "ButtonType", ButtonType.Submit);
        builder.AddComponentParameter(17, "Style", "min-width: 3rem;");
        builder.AddAttribute(18, "ChildContent", (RenderFragment)(b => b.AddContent(0, Localize[Translations.Starter_General_Ok_Button].Value)));
        builder.CloseComponent();
        builder.CloseElement();
    }

    private void BuildCertificateTable(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "mt-4");
        builder.AddAttribute(2, "style", "overflow-x: auto;");

        builder.OpenComponent<MudTable<X509Certificate2>>(3);
        // `Certificates` re-enumerates the store on each render, so every render supplies new
        // certificate instances.
        builder.AddComponentParameter(4, "Items", Certificates);
        builder.AddComponentParameter(5, "Dense", true);
        builder.AddComponentParameter(6, "Hover", true);
        builder.AddComponentParameter(7, "Bordered", true);
        builder.AddComponentParameter(8, "Square", true);
        builder.AddComponentParameter(9, "Outlined", true);
        builder.AddComponentParameter(10, "RowClassFunc", new Func<X509Certificate2, int, string>(SelectedRowClassFunc));
        // Matches rows through `X509Certificate.Equals`, which compares issuer and serial number
        // rather than reference. A certificate selected earlier therefore still matches the new
        // instance read on the next render.
        builder.AddComponentParameter(11, "SelectedItem", _selectedCertificate);
        builder.AddComponentParameter(12, "SelectedItemChanged", EventCallback.Factory.Create<X509Certificate2>(this, value =>
        {
            _selectedCertificate = value;
            OnCertificateSelected();
        }));
        builder.AddAttribute(13, "HeaderContent", (RenderFragment)(b =>
        {
            foreach (var column in Columns)
            {
                b.OpenComponent<MudTh>(0);
                b.AddAttribute(1, "ChildContent", (RenderFragment)(h => h.AddContent(0, Localize[column.Key].Value)));
                b.CloseComponent();
            }
        }));
        builder.AddAttribute(14, "RowTemplate", (RenderFragment<X509Certificate2>)(cert => b =>
        {
            foreach (var column in Columns)
            {
                b.OpenComponent<MudTd>(0);
                b.AddComponentParameter(1, "DataLabel", Localize[column.Key].Value);
                // `column.Value(cert)` returns an object, such as a `DateTime` for the valid-from
                // and valid-to columns or a bool for the private-key and archived columns, and
                // `AddContent` renders it as text.
                b.AddAttribute(2, "ChildContent", (RenderFragment)(d => d.AddContent(0, column.Value(cert))));
                b.CloseComponent();
            }
        }));
        builder.CloseComponent();

        builder.OpenElement(15, "div");
        // The error block is always in the tree and is only hidden with CSS until `Validate` flags
        // a missing selection.
        builder.AddAttribute(16, "style", IsCertificateSelectionError ? "" : "display:none;");
        builder.OpenComponent<MudText>(17);
        builder.AddComponentParameter(18, "Color", Color.Error);
        builder.AddAttribute(19, "ChildContent", (RenderFragment)(b => b.AddContent(0, CertificateSelectionValidationError)));
        builder.CloseComponent();
        builder.CloseElement();

        builder.CloseElement();
    }

    /// <summary>
    /// `Validate` and `OnCertificateSelected` both write into this object, so the parent reads the
    /// result from it after `OnClose`.
    /// </summary>
    [Parameter, EditorRequired]
    public required LanriNor.Mobile.Client.Starter.Application.Data.CertificateSettings Settings { get; set; }

    /// <summary>
    /// Invoked only after a valid submit, once `_isVisible` has been cleared.
    /// </summary>
    [Parameter, EditorRequired]
    public required EventCallback OnClose { get; set; }

    [Inject]
    private ILogger<CertificateComponent> Logger { get; set; } = null!;

    /// <summary>
    /// Re-reads the LocalMachine "My" store each time it is read, so every table render enumerates
    /// the store again. Certificates whose friendly name is "LanriNor Mobile" are left out, compared
    /// without regard to case.
    /// </summary>
    private static IEnumerable<X509Certificate2> Certificates =>
        CertificateAccess.GetAllFromStore(StoreName.My, StoreLocation.LocalMachine).Where(c => !string.Equals(c.FriendlyName, SysConsts.LanriNorMobileCertificateName, StringComparison.OrdinalIgnoreCase));

    private bool IsCertificateSelectionError { get; set; } = false;

    private void OnFormFinishHandler(Microsoft.AspNetCore.Components.Forms.EditContext context)
    {
        if (Validate())
        {
            _isVisible = false;

            // The returned task is not awaited, so `OnFormFinishHandler` returns before the
            // parent's handler finishes.
            OnClose.InvokeAsync();
        }
    }

    private bool Validate()
    {
        // Self-signed mode needs no thumbprint and always passes. In that mode the error state is
        // left as it was.
        if (!Settings.UseSelfSignedCertificate)
        {
            IsCertificateSelectionError = false;
            // Clears any earlier error before checking again, so a message from a failed submit
            // disappears once a thumbprint is present.
            CertificateSelectionValidationError = string.Empty;

            // Checks `Settings.Thumbprint`, not `_selectedCertificate`. A thumbprint already
            // present in the settings passes even if no row is highlighted in this session.
            if (string.IsNullOrEmpty(Settings.Thumbprint))
            {
                IsCertificateSelectionError = true;
                // The indexer returns a `LocalizedString`, which is converted implicitly to its
                // text here.
                CertificateSelectionValidationError = Localize[Translations.Starter_Certificate_SelectionRequired_Message];

                return false;
            }
        }

        return true;
    }

    private void OnCertificateSelected()
    {
        if (_selectedCertificate != null)
        {
            // `Settings.Thumbprint` is the value `Validate` checks, so a row must be picked before
            // a store-mode submit can pass.
            Settings.Thumbprint = _selectedCertificate.Thumbprint;

            // The check skips building the log call when Information logging is off.
            if (Logger.IsEnabled(LogLevel.Information))
            {
                Logger.LogInformation("Selected certificate with thumbprint {Thumbprint}", _selectedCertificate.Thumbprint);
            }
        }
    }

    /// <summary>
    /// Called by `MudTable` once per row on each render, and it keeps `_selectedRowNumber` in step
    /// as it goes. For example, if the matching certificate is row 2 and `_selectedRowNumber` is
    /// -1, row 2 records 2 and gets "selected". On a later call where row 2 already equals the
    /// stored number, the stored number is reset to -1 and no class is returned.
    /// </summary>
    private string SelectedRowClassFunc(X509Certificate2 cert, int rowNumber)
    {
        if (_selectedRowNumber == rowNumber)
        {
            _selectedRowNumber = -1;
            return string.Empty;
        }

        if (_selectedCertificate is not null && _selectedCertificate.Equals(cert))
        {
            _selectedRowNumber = rowNumber;
            return "selected";
        }

        return string.Empty;
    }

    private void OnCertificateTypeChanged()
    {
        // Only the local selection is cleared. `Settings.Thumbprint` keeps whatever value it had.
        _selectedCertificate = null;
        _selectedRowNumber = -1;
    }

    [Inject]
    private IStringLocalizer<Translations> Localize { get; set; } = null!;

    /// <summary>
    /// Set false only in `OnFormFinishHandler`. Nothing in this component sets it back to true.
    /// </summary>
    private bool _isVisible = true;

    /// <summary>
    /// -1 means no row number is recorded. It is set by `SelectedRowClassFunc` and reset by
    /// `OnCertificateTypeChanged`.
    /// </summary>
    private int _selectedRowNumber = -1;

    /// <summary>
    /// Filled by `Validate` with the localized selection-required message and shown in the error
    /// block under the table.
    /// </summary>
    private string CertificateSelectionValidationError { get; set; } = string.Empty;
}
