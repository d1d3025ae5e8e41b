/*
 * Shows the files in FileList one at a time in a full-screen MudBlazor dialog, as a PDF, an image
 * or read-only text, with previous and next buttons. A LoadAsync child component calls
 * LoadNCFileContentAsync to fetch the current file's bytes. The bytes and the detected viewer type
 * are cached on the FileEntry, so returning to a file makes no second request. The move methods
 * change CurrentNcObjectFileNr, then either restore the cached bytes or clear the view and ask the
 * captured LoadAsync to reload. The render tree reads the shared fields _fileContent and
 * _contentType, and closing the dialog raises Closed.
 */
using AntDesign;

using DevExpress.Blazor.PdfViewer;

using ErrorOr;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Web.Virtualization;
using Microsoft.Extensions.Localization;

using MudBlazor;

using System.Text;

using LanriNor.Mobile.Client.Application.Features.RemoteApis;
using LanriNor.Mobile.Client.Components;
using LanriNor.Mobile.Client.Domain.Localization;
using LanriNor.Mobile.Client.UI.Models;

namespace LanriNor.Mobile.Client.UI.Pages.CNC.NCFolders;

/// <summary>
/// The markup is built by hand in BuildRenderTree, so the sequence numbers there must stay constant
/// per call site for Blazor's diffing to work.
/// </summary>
public class ContentViewer : WtComponentBase
{
    /// <summary>
    /// Assigned by the reference capture at the end of BuildRenderTree, so it is only set after the
    /// first render; ClosedAsync uses a null-conditional call on it.
    /// </summary>
    private MudDialog _dialog = null!;

    [Parameter, EditorRequired]
    public required int CurrentNcObjectFileNr { get; set; }

    [Parameter, EditorRequired]
    public required List<FileEntry> FileList { get; set; }

    [Parameter, EditorRequired]
    public required EventCallback Closed { get; set; }

    [Inject]
    private ICncApi CncApi { get; set; } = null!;

    /// <summary>
    /// Bytes of the file now on screen, read by all three viewers; an empty array renders as empty
    /// text.
    /// </summary>
    private byte[] _fileContent = [];
    private ContentViewerType _contentType { get; set; }

    /// <summary>
    /// Set by reference capture inside DialogContent; the move methods call ReloadAsync on it,
    /// which relies on the dialog having rendered once, as it must for the buttons to exist.
    /// </summary>
    private LoadAsync<Success> _loadAsync = null!;
    /// <summary>
    /// True only while a request is in flight; it disables both navigation buttons so the current
    /// file cannot change mid-request.
    /// </summary>
    private bool _isLoading;

    /// <summary>
    /// Returns -1 when no entry has CurrentNcObjectFileNr; Previous and Next then both yield null.
    /// </summary>
    private int Index => FileList.FindIndex(x => x.Nr == CurrentNcObjectFileNr);
    private bool HasPrevious => Previous != null;
    private FileEntry? Previous
    {
        get
        {
            var index = Index;
            // Index 0 (first entry) and -1 (not found) both fall through to null, so HasPrevious
            // is false.
            if (index > 0)
            {
                return FileList[index - 1];
            }

            return null;
        }
    }

    /// <summary>
    /// Unlike Index, First throws when no entry matches, so Current, NavigationText and the load
    /// path all need CurrentNcObjectFileNr to be present in FileList.
    /// </summary>
    private FileEntry Current => FileList.First(x => x.Nr == CurrentNcObjectFileNr);

    private FileEntry? Next
    {
        get
        {
            var index = Index;
            var n = FileList.Count - 1;
            // Example: entries with Nr 5, 7, 9 and current 7 give index 1 and n 2, so Next is Nr
            // 9; with current 9 the index equals n and Next is null.
            if ((index != -1) && (index != n))
            {
                return FileList[index + 1];
            }

            return null;
        }
    }
    private bool HasNext => Next != null;
    /// <summary>
    /// With the same three entries and current 7 this renders "[2/3] - [name]", where name is the
    /// FileName of entry 7; the position is one-based.
    /// </summary>
    private string NavigationText => $"[{Index + 1}/{FileList.Count}] - [{Current.FileName}]";

    /// <summary>
    /// Decodes the whole buffer as UTF-8 on every render, whatever the content type.
    /// </summary>
    private string TextContent => Encoding.UTF8.GetString(_fileContent);

    /// <summary>
    /// Shared by every instance; BackdropClick false means only the close button, Escape or the OK
    /// button dismiss the dialog.
    /// </summary>
    private static readonly MudBlazor.DialogOptions _dialogOptions = new()
    {
        MaxWidth = MaxWidth.ExtraLarge,
        FullWidth = true,
        FullScreen = true,
        CloseButton = true,
        CloseOnEscapeKey = true,
        BackdropClick = false
    };

    /// <summary>
    /// Closes the dialog first, then notifies the parent through Closed.
    /// </summary>
    private async Task ClosedAsync()
    {
        _dialog?.CloseAsync();
        await Closed.InvokeAsync();
    }

    /// <summary>
    /// Captures Current before awaiting. The lambda then writes to the entry that was current when
    /// the request started, even if CurrentNcObjectFileNr changes meanwhile. Entries already
    /// acquired skip the request and show their cached content.
    /// </summary>
    private async Task<ErrorOr<Success>> LoadNCFileContentAsync()
    {
        var current = Current;
        if (!current.IsFileContentAcquired)
        {
            // Set before the await so that the first render during the request shows the buttons
            // disabled.
            _isLoading = true;
            await CncApi.GetNCFileContentAsync(CurrentNcObjectFileNr, false, cancellationToken: CancellationToken)
                        .Then(sr =>
                        {
                            // Relies on the API returning a MemoryStream; the using disposes it
                            // after its bytes are copied out.
                            using var ms = (MemoryStream)sr;
                            _fileContent = current.FileContent = ms.ToArray();
                            current.IsFileContentAcquired = true;
                            // The type is chosen from the file extension, ignoring case:
                            // "Part.PDF" gives Pdf, "a.JPEG" gives Image, and any other extension,
                            // such as ".nc" or ".tiff", gives Text.
                            _contentType = current.ContentViewerType =
                                current.FileName.EndsWith(".pdf", StringComparison.OrdinalIgnoreCase)
                                ? ContentViewerType.Pdf
                                : current.FileName.EndsWith(".jpg", StringComparison.OrdinalIgnoreCase) ||
                                  current.FileName.EndsWith(".jpeg", StringComparison.OrdinalIgnoreCase) ||
                                  current.FileName.EndsWith(".png", StringComparison.OrdinalIgnoreCase) ||
                                  current.FileName.EndsWith(".gif", StringComparison.OrdinalIgnoreCase) ||
                                  current.FileName.EndsWith(".bmp", StringComparison.OrdinalIgnoreCase)
                                ? ContentViewerType.Image
                                : ContentViewerType.Text;

                            return ErrorOr.Result.Success;
                        })
                        .Else(errors =>
                        {
                            // Only the first error's description is logged; the errors are
                            // returned to the chain, but the method still reports Success below.
                            LogError($"An error occurred while loading NC File content: {errors[0].Description}");
                            return errors;
                        });
            // Reset after the chain whether it succeeded or failed, and StateHasChanged re-renders
            // so the buttons become enabled again.
            _isLoading = false;
            StateHasChanged();
        }
        else
        {
            // The null-forgiving operator relies on FileContent being assigned together with
            // IsFileContentAcquired in the success branch above.
            _fileContent = current.FileContent!;
            _contentType = current.ContentViewerType;
        }
        return ErrorOr.Result.Success;
    }

    /// <summary>
    /// Reached only through the previous button, which is disabled unless HasPrevious is true, so
    /// Previous is non-null here.
    /// </summary>
    private async Task MovePreviousAsync()
    {
        CurrentNcObjectFileNr = Previous!.Nr;
        var current = Current;
        // Cached entries are shown at once, without a request or a loading state.
        if (current.IsFileContentAcquired)
        {
            _fileContent = current.FileContent!;
            _contentType = Current.ContentViewerType;
        }
        else
        {
            // Clearing stops the old file's bytes from showing under the new navigation text while
            // the request runs; Text type with an empty buffer renders an empty textarea.
            _fileContent = [];
            _contentType = ContentViewerType.Text;
            // ReloadAsync makes LoadAsync call LoadNCFileContentAsync again, which now reads the
            // updated Current.
            await _loadAsync.ReloadAsync();
        }
    }

    /// <summary>
    /// Mirrors MovePreviousAsync; reached only when HasNext is true, so Next is non-null.
    /// </summary>
    private async Task MoveNextAsync()
    {
        CurrentNcObjectFileNr = Next!.Nr;
        var current = Current;
        if (current.IsFileContentAcquired)
        {
            _fileContent = current.FileContent!;
            _contentType = Current.ContentViewerType;
        }
        else
        {
            _fileContent = [];
            _contentType = ContentViewerType.Text;
            await _loadAsync.ReloadAsync();
        }
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudDialog>(0);
        builder.AddComponentParameter(1, "Visible", true);
        // MudDialog reports false when closed by its own close button or Escape; that path routes
        // through ClosedAsync so the parent is still notified.
        builder.AddComponentParameter(2, "VisibleChanged", EventCallback.Factory.Create<bool>(this, async v => { if (!v) { await ClosedAsync(); } }));
        builder.AddComponentParameter(3, "Options", _dialogOptions);
        builder.AddAttribute(4, "TitleContent", (RenderFragment)(titleBuilder =>
        {
            titleBuilder.OpenComponent<MudText>(5);
            titleBuilder.AddComponentParameter(6, "Typo", MudBlazor.Typo.h6);
            titleBuilder.AddAttribute(7, "ChildContent", (RenderFragment)(textBuilder =>
            {
                textBuilder.AddContent(8, Localize[Translations.NcFolders_FileViewer_Title]);
            }));
            titleBuilder.CloseComponent();
        }));
        builder.AddAttribute(9, "DialogContent", (RenderFragment)(contentBuilder =>
        {
            contentBuilder.OpenComponent<LoadAsync<Success>>(10);
            // LoadAsync runs this function and renders ChildContent with its Success value.
            contentBuilder.AddComponentParameter(11, "LoadFunction", (Func<Task<ErrorOr<Success>>>)LoadNCFileContentAsync);
            contentBuilder.AddComponentParameter(12, "ChildContent", (RenderFragment<Success>)(context => loadBuilder =>
            {
                loadBuilder.OpenComponent<DisplayIf>(13);
                // The three DisplayIf blocks test the same _contentType value, so exactly one of
                // them has Show set to true.
                loadBuilder.AddComponentParameter(14, "Show", _contentType == ContentViewerType.Pdf);
                loadBuilder.AddAttribute(15, "ChildContent", (RenderFragment)(pdfBuilder =>
                {
                    pdfBuilder.OpenComponent<DxPdfViewer>(16);
                    pdfBuilder.AddComponentParameter(17, "CssClass", "wtm-max-width wtm-max-height");
                    pdfBuilder.AddComponentParameter(18, "DocumentContent", _fileContent);
                    pdfBuilder.AddComponentParameter(19, "ZoomLevel", 1.0);
                    pdfBuilder.CloseComponent();
                }));
                loadBuilder.CloseComponent();
                loadBuilder.AddMarkupContent(20, "\n\n                ");
                loadBuilder.OpenComponent<DisplayIf>(21);
                loadBuilder.AddComponentParameter(22, "Show", _contentType == ContentViewerType.Image);
                loadBuilder.AddAttribute(23, "ChildContent", (RenderFragment)(imageBuilder =>
                {
                    imageBuilder.OpenComponent<AntDesign.Image>(24);
                    imageBuilder.AddComponentParameter(25, "Class", "wtm-max-width wtm-max-height");
                    imageBuilder.AddComponentParameter(26, "Style", "object-fit:contain;max-width:100%;max-height:100%");
                    imageBuilder.AddComponentParameter(27, "Preview", false);
                    // The bytes are embedded inline as a base64 data URI, so no separate image URL
                    // is requested.
                    imageBuilder.AddComponentParameter(28, "Src", $"data:image/png;base64,{Convert.ToBase64String(_fileContent)}");
                    // Data URI the Image component displays in place of Src when Src cannot be
                    // shown.
                    imageBuilder.AddComponentParameter(29, "Fallback", "data:image/png;base64,iVBORw0KGgoAAAANSUhEUgAAAMIAAADDCAYAAADQvc6UAAABRWlDQ1BJQ0MgUHJvZmlsZQAAKJFjYGASSSwoyGFhYGDIzSspCnJ3UoiIjFJgf8LAwSDCIMogwMCcmFxc4BgQ4ANUwgCjUcG3awyMIPqyLsis7PPOq3QdDFcvjV3jOD1boQVTPQrgSkktTgbSf4A4LbmgqISBgTEFyFYuLykAsTuAbJEioKOA7DkgdjqEvQHEToKwj4DVhAQ5A9k3gGyB5IxEoBmML4BsnSQk8XQkNtReEOBxcfXxUQg1Mjc0dyHgXNJBSWpFCYh2zi+oLMpMzyhRcASGUqqCZ16yno6CkYGRAQMDKMwhqj/fAIcloxgHQqxAjIHBEugw5sUIsSQpBobtQPdLciLEVJYzMPBHMDBsayhILEqEO4DxG0txmrERhM29nYGBddr//5/DGRjYNRkY/l7////39v///y4Dmn+LgeHANwDrkl1AuO+pmgAAADhlWElmTU0AKgAAAAgAAYdpAAQAAAABAAAAGgAAAAAAAqACAAQAAAABAAAAwqADAAQAAAABAAAAwwAAAAD9b/HnAAAHlklEQVR4Ae3dP3PTWBSGcbGzM6GCKqlIBRV0dHRJFarQ0eUT8LH4BnRU0NHR0UEFVdIlFRV7TzRksomPY8uykTk/zewQfKw/9znv4yvJynLv4uLiV2dBoDiBf4qP3/ARuCRABEFAoBEgghggQAQZQKAnYEaQBAQaASKIAQJEkAEEegJmBElAoBEgghggQAQZQKAnYEaQBAQaASKIAQJEkAEEegJmBElAoBEgghggQAQZQKAnYEaQBAQaASKIAQJEkAEEegJmBElAoBEgghggQAQZQKAnYEaQBAQaASKIAQJEkAEEegJmBElAoBEgghggQAQZQKAnYEaQBAQaASKIAQJEkAEEegJmBElAoBEgghggQAQZQKAnYEaQBAQaASKIAQJEkAEEegJmBElAoBEgghggQAQZQKAnYEaQBAQaASKIAQJEkAEEegJmBElAoBEgghggQAQZQKAnYEaQBAQaASKIAQJEkAEEegJmBElAoBEgghggQAQZQKAnYEaQBAQaASKIAQJEkAEEegJmBElAoBEgghgg0Aj8i0JO4OzsrPv69Wv+hi2qPHr0qNvf39+iI97soRIh4f3z58/u7du3SXX7Xt7Z2enevHmzfQe+oSN2apSAPj09TSrb+XKI/f379+08+A0cNRE2ANkupk+ACNPvkSPcAAEibACyXUyfABGm3yNHuAECRNgAZLuYPgEirKlHu7u7XdyytGwHAd8jjNyng4OD7vnz51dbPT8/7z58+NB9+/bt6jU/TI+AGWHEnrx48eJ/EsSmHzx40L18+fLyzxF3ZVMjEyDCiEDjMYZZS5wiPXnyZFbJaxMhQIQRGzHvWR7XCyOCXsOmiDAi1HmPMMQjDpbpEiDCiL358eNHurW/5SnWdIBbXiDCiA38/Pnzrce2YyZ4//59F3ePLNMl4PbpiL2J0L979+7yDtHDhw8vtzzvdGnEXdvUigSIsCLAWavHp/+qM0BcXMd/q25n1vF57TYBp0a3mUzilePj4+7k5KSLb6gt6ydAhPUzXnoPR0dHl79WGTNCfBnn1uvSCJdegQhLI1vvCk+fPu2ePXt2tZOYEV6/fn31dz+shwAR1sP1cqvLntbEN9MxA9xcYjsxS1jWR4AIa2Ibzx0tc44fYX/16lV6NDFLXH+YL32jwiACRBiEbf5KcXoTIsQSpzXx4N28Ja4BQoK7rgXiydbHjx/P25TaQAJEGAguWy0+2Q8PD6/Ki4R8EVl+bzBOnZY95fq9rj9zAkTI2SxdidBHqG9+skdw43borCXO/ZcJdraPWdv22uIEiLA4q7nvvCug8WTqzQveOH26fodo7g6uFe/a17W3+nFBAkRYENRdb1vkkz1CH9cPsVy/jrhr27PqMYvENYNlHAIesRiBYwRy0V+8iXP8+/fvX11Mr7L7ECueb/r48eMqm7FuI2BGWDEG8cm+7G3NEOfmdcTQw4h9/55lhm7DekRYKQPZF2ArbXTAyu4kDYB2YxUzwg0gi/41ztHnfQG26HbGel/crVrm7tNY+/1btkOEAZ2M05r4FB7r9GbAIdxaZYrHdOsgJ/wCEQY0J74TmOKnbxxT9n3FgGGWWsVdowHtjt9Nnvf7yQM2aZU/TIAIAxrw6dOnAWtZZcoEnBpNuTuObWMEiLAx1HY0ZQJEmHJ3HNvGCBBhY6jtaMoEiJB0Z29vL6ls58vxPcO8/zfrdo5qvKO+d3Fx8Wu8zf1dW4p/cPzLly/dtv9Ts/EbcvGAHhHyfBIhZ6NSiIBTo0LNNtScABFyNiqFCBChULMNNSdAhJyNSiECRCjUbEPNCRAhZ6NSiAARCjXbUHMCRMjZqBQiQIRCzTbUnAARcjYqhQgQoVCzDTUnQIScjUohAkQo1GxDzQkQIWejUogAEQo121BzAkTI2agUIkCEQs021JwAEXI2KoUIEKFQsw01J0CEnI1KIQJEKNRsQ80JECFno1KIABEKNdtQcwJEyNmoFCJAhELNNtScABFyNiqFCBChULMNNSdAhJyNSiECRCjUbEPNCRAhZ6NSiAARCjXbUHMCRMjZqBQiQIRCzTbUnAARcjYqhQgQoVCzDTUnQIScjUohAkQo1GxDzQkQIWejUogAEQo121BzAkTI2agUIkCEQs021JwAEXI2KoUIEKFQsw01J0CEnI1KIQJEKNRsQ80JECFno1KIABEKNdtQcwJEyNiqFCBChULMNNSdAhJyNSiECRCjUbEPNCRAhZ6NSiAARCjXbUHMCRMjZqBQiQIRCzTbUnAARcjYqhQgQoVCzDTUnQIScjUohAkQo1GxDzQkQIWejUogAEQo121BzAkTI2agUIkCEQs021JwAEXI2KoUIEKFQsw01J0CEnI1KIQJEKNRsQ80JECFno1KIABEKNdtQcwJEyNiqFCBChULMNNSdAhJyNSiECRCjUbEPNCRAhZ6NSiAARCjXbUHMCRMjZqBQiQIRCzTbUnAARcjYqhQgQoVCzDTUnQIScjUohAkQo1GxDzQkQIWejUogAEQo121BzAkTI2agUIkCEQs021JwAEXI2KoUIEKFQsw01J0CEnI1KIQJEKNRsQ80JECFno1KIABEKNdtQcwJEyNmoFCJAhELNNtScABFyNiqFCBChULMNNSdAhJyNSiEC/wGgKKC4YMA4TAAAAABJRU5ErkJggg==");
                    imageBuilder.CloseComponent();
                }));
                loadBuilder.CloseComponent();
                loadBuilder.AddMarkupContent(30, "\n\n                ");
                loadBuilder.OpenComponent<DisplayIf>(31);
                loadBuilder.AddComponentParameter(32, "Show", _contentType == ContentViewerType.Text);
                loadBuilder.AddAttribute(33, "ChildContent", (RenderFragment)(textBuilder =>
                {
                    textBuilder.OpenElement(34, "textarea");
                    textBuilder.AddAttribute(35, "class", "cv-text-viewer wtm-max-width");
                    textBuilder.AddAttribute(36, "readonly");
                    // Rendered as element content, so the text is HTML-encoded rather than parsed
                    // as markup.
                    textBuilder.AddContent(37, TextContent);
                    textBuilder.CloseElement();
                }));
                loadBuilder.CloseComponent();
            }));
            // This capture supplies the reference that MovePreviousAsync and MoveNextAsync reload
            // through.
            contentBuilder.AddComponentReferenceCapture(38, value => _loadAsync = (LoadAsync<Success>)value);
            contentBuilder.CloseComponent();
        }));
        builder.AddAttribute(39, "DialogActions", (RenderFragment)(actionsBuilder =>
        {
            actionsBuilder.OpenElement(40, "div");
            actionsBuilder.AddAttribute(41, "class", "cv-dialog-actions");
            actionsBuilder.OpenElement(42, "span");
            actionsBuilder.AddAttribute(43, "class", "cv-nav-text");
            actionsBuilder.AddContent(44, NavigationText);
            actionsBuilder.CloseElement();
            actionsBuilder.AddMarkupContent(45, "\n            ");
            actionsBuilder.OpenComponent<MudIconButton>(46);
            actionsBuilder.AddComponentParameter(47, "Icon", MudBlazor.Icons.Material.Filled.NavigateBefore);
            // Disabled at the first entry, when the current Nr is not found, or while a load is
            // running.
            actionsBuilder.AddComponentParameter(48, "Disabled", !HasPrevious || _isLoading);
            actionsBuilder.AddComponentParameter(49, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, async () => await MovePreviousAsync()));
            actionsBuilder.CloseComponent();
            actionsBuilder.AddMarkupContent(50, "\n            ");
            actionsBuilder.OpenComponent<MudIconButton>(51);
            actionsBuilder.AddComponentParameter(52, "Icon", MudBlazor.Icons.Material.Filled.NavigateNext);
            actionsBuilder.AddComponentParameter(53, "Disabled", !HasNext || _isLoading);
            actionsBuilder.AddComponentParameter(54, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, async () => await MoveNextAsync()));
            actionsBuilder.CloseComponent();
            actionsBuilder.AddMarkupContent(55, "\n            ");
            actionsBuilder.OpenComponent<MudButton>(56);
            actionsBuilder.AddComponentParameter(57, "Class", "popup-button my-1 ms-2");
            actionsBuilder.AddComponentParameter(58, "Variant", MudBlazor.Variant.Filled);
            actionsBuilder.AddComponentParameter(59, "Color", MudBlazor.Color.Primary);
            // The OK button closes through the same path as the dialog's own close, so Closed is
            // raised once per close action.
            actionsBuilder.AddComponentParameter(60, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, ClosedAsync));
            actionsBuilder.AddAttribute(61, "ChildContent", (RenderFragment)(buttonBuilder =>
            {
                buttonBuilder.AddContent(62, Localize[Translations.Messages_General_Ok]);
            }));
            actionsBuilder.CloseComponent();
            actionsBuilder.CloseElement();
        }));
        builder.AddComponentReferenceCapture(63, value => _dialog = (MudDialog)value);
        builder.CloseComponent();
    }
}
