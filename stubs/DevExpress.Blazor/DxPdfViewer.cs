// Stand-in for DevExpress.Blazor.PdfViewer.DxPdfViewer: shows the PDF bytes in the browser's own viewer.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace DevExpress.Blazor.PdfViewer;

public class DxPdfViewer : ComponentBase
{
    [Parameter] public string? CssClass { get; set; }

    [Parameter] public byte[]? DocumentContent { get; set; }

    [Parameter] public double ZoomLevel { get; set; } = 1d;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (DocumentContent is null)
        {
            return;
        }

        builder.OpenElement(0, "iframe");
        builder.AddAttribute(1, "class", CssClass);
        builder.AddAttribute(2, "style", "border:0;width:100%;height:100%");
        builder.AddAttribute(3, "src", $"data:application/pdf;base64,{Convert.ToBase64String(DocumentContent)}#zoom={ZoomLevel * 100:0}");
        builder.CloseElement();
    }
}
