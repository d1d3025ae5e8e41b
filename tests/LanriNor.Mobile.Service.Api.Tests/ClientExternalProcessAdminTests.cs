/*
 * Creates, renames and deletes external processes through the admin page and its dialogs, the way
 * a user clicks them, then checks the result through the API. Dialogs render into a separately
 * rendered MudDialogProvider, so the page and the dialogs are searched apart, and every step waits
 * for the re-rendered markup before the next click.
 */
using Bunit;
using LanriNor.Mobile.Client.Application.Features.RemoteApis;
using LanriNor.Mobile.Client.UI.Pages.ExternalProcess;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using MudBlazor;
using Xunit;

namespace LanriNor.Mobile.Service.Api.Tests;

/// <summary>
/// External process admin: the client's own page, grid and dialogs, wired as the WebAssembly host wires them,
/// against the test service, logged in as Admin.
/// </summary>
[Collection(nameof(ServiceApp))]
public class ClientExternalProcessAdminTests(ServiceApp app)
{
    private static readonly string Tag = Guid.NewGuid().ToString("N")[..6];

    // Found and clicked in one renderer turn: the grid re-renders while it reloads.
    private static Task ClickAsync(IRenderedComponent<IComponent> within, string text, string? row = null) =>
        within.InvokeAsync(() => (row is null ? within.FindAll("button") : within.FindAll("tr").First(r => r.TextContent.Contains(row)).QuerySelectorAll("button"))
            .First(b => string.Equals(b.TextContent.Trim(), text, StringComparison.OrdinalIgnoreCase)).ClickAsync(new()));

    [Fact]
    public async Task ExternalProcessAdmin_CreatesEditsAndDeletesProcesses()
    {
        await using var ctx = await app.ClientAsync();
        var api = ctx.Services.GetRequiredService<IExternalProcessApi>();
        // Both are typed as IComponent, so one ClickAsync serves both the page and the dialog
        // provider.
        IRenderedComponent<IComponent> dialogs = ctx.Render<MudDialogProvider>();
        IRenderedComponent<IComponent> page = ctx.Render<ExternalProcessAdmin>();
        // Reads every process name from the service, independent of what the grid shows.
        async Task<string[]> NamesAsync() => (await api.GetAsync()).Value.Select(p => p.ProcessName).ToArray();

        foreach (var name in new[] { "A " + Tag, "B " + Tag })
        {
            await ClickAsync(page, "Neu");
            // The dialog is ready once its four text inputs exist; the first gets the name, the
            // second the command.
            dialogs.WaitForAssertion(() => Assert.Equal(4, dialogs.FindAll(".mud-dialog-content input[type=text]").Count));
            var inputs = dialogs.FindAll(".mud-dialog-content input[type=text]");
            inputs[0].Change(name);
            inputs[1].Change("/bin/echo");
            await ClickAsync(dialogs, "Ok");
        }
        page.WaitForAssertion(() => Assert.Contains("B " + Tag, page.Markup), TimeSpan.FromSeconds(20));

        // Captions are matched trimmed and case-insensitively, and the row text picks A's row
        // among the others.
        await ClickAsync(page, "Bearbeiten", "A " + Tag);
        dialogs.WaitForAssertion(() => Assert.Contains("Datensatz bearbeiten", dialogs.Markup));
        dialogs.FindAll(".mud-dialog-content input[type=text]")[0].Change("C " + Tag);
        await ClickAsync(dialogs, "Ok");
        page.WaitForAssertion(() => Assert.Contains("C " + Tag, page.Markup), TimeSpan.FromSeconds(20));

        await ClickAsync(page, "Löschen", "B " + Tag);
        dialogs.WaitForAssertion(() => Assert.Contains("Dieser Datensatz soll gelöscht werden?", dialogs.Markup));
        // Yes confirms the German delete question.
        await ClickAsync(dialogs, "Yes");
        page.WaitForAssertion(() => Assert.DoesNotContain("B " + Tag, page.Markup), TimeSpan.FromSeconds(20));

        // A was renamed to C and B was deleted, so C is the only name with this run's Tag.
        Assert.Equal(["C " + Tag], (await NamesAsync()).Where(n => n.EndsWith(Tag)));
    }
}
