/*
 * Loads the Markdown page for the given doc node in the current UI language and turns it into HTML
 * for display. The file is chosen from Node.LangUrls by two-letter culture code, falling back to
 * the "en" entry. It is read from the wwwroot/Docs folder of a Server.Api folder that sits beside
 * this assembly's directory.
 */
using System.IO;
using System.Reflection;
using System.Threading.Tasks;

using Markdig;

using Microsoft.AspNetCore.Components;

using LanriNor.Mobile.Client.Docs.Data;

using System.Globalization;

namespace LanriNor.Mobile.Client.Docs.Components;

public partial class DocReader
{
    private string MarkDownData { get; set; } = string.Empty;

    [Parameter, EditorRequired]
    public DocTreeNode Node { get; set; }

    protected override async Task OnParametersSetAsync()
    {
        if (Node is not null)
        {
            string cultureName = CultureInfo.CurrentCulture.TwoLetterISOLanguageName;

            string filePath = string.Empty;

            // Keys are matched in lower case. For culture fr-FR the key is "fr", and when there is
            // no "fr" entry the "en" one is used.
            if (Node.LangUrls.ContainsKey(cultureName.ToLower()))
            {
                filePath = Node.LangUrls[cultureName.ToLower()];
            }
            else
            {
                filePath = Node.LangUrls["en"];
            }

            if (!string.IsNullOrEmpty(filePath))
            {
                // Goes up one level from the assembly's folder and into Server.Api, so an assembly
                // in /app/Client resolves to /app/Server.Api.
                var parent = Path.GetFullPath(Path.Combine(Path.GetFullPath(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "..")), "Server.Api"));

                string data = await File.ReadAllTextAsync(Path.Combine(Path.Combine(parent, "wwwroot", "Docs"), filePath));

                MarkDownData = Markdown.ToHtml(data);

                StateHasChanged();
            }
        }
    }
}
