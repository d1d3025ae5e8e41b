/*
 * Loads one tool assembly and its parts through ToolsApi and shows them in a dialog.
 * ShowAssemblyDetails chains the steps. GetAssemblyAsync fetches the tool matching Nr, attaches
 * its picture and stores it in _assembly. Only if that succeeds does GetComponentsAsync load the
 * parts linked to Nr, and only then are the title and the dialog flag set. Both fetches check the
 * tools grid right first.
 */
using ErrorOr;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;
using LanriNor.Mobile.Client.Application.Features.RemoteApis;
using LanriNor.Mobile.Client.Application.Http.OData;
using LanriNor.Mobile.Client.Application.Http.Tools;
using LanriNor.Mobile.Client.Domain.Localization;
using LanriNor.Mobile.Client.UI.Models.Assemblies;
using LanriNor.Mobile.Client.UI.Pages;
using LanriNor.Mobile.Shared.Domain.Entities.Data;
using LanriNor.Mobile.Shared.Domain.Models;
using AsmTool = LanriNor.Mobile.Shared.Domain.Entities.Data.Tool;

namespace LanriNor.Mobile.Client.UI.Components;

public partial class AssemblyDetail : WtComponentBase
{
    private AssembliesViewModel? _assembly;
    private AsmTool? _rawAssembly;
    private List<AssemblyPartViewModel> _parts = [];
    private bool _showAssemblyDetails;
    private string _title = string.Empty;
    private MudDialog _dialog = default!;

    [Parameter, EditorRequired]
    public required int Nr { get; set; }

    [Inject]
    private IToolsApi ToolsApi { get; set; } = default!;

    private async Task ShowAssemblyDetails()
    {
        // ThenDoAsync and ThenDo are skipped when GetAssemblyAsync returns an error, so a
        // Forbidden or NotFound result leaves the dialog hidden. GetComponentsAsync only logs its
        // errors, so the dialog still opens without parts.
        await LoadingState!.DoExecuteAsync(async () => await (await GetAssemblyAsync())
            .ThenDoAsync(_ => GetComponentsAsync())
            .ThenDo(_ =>
            {
                _title = $"{Localize[Translations.Assemblies_Assembly_Label]}# {_assembly!.Nr}";
                _showAssemblyDetails = true;
            }));

        // Re-renders so the title and flag set inside the callback take effect.
        StateHasChanged();
    }

    private void HandleAssemblyDetailsModalCancel()
    {
        // Both the flag and the dialog instance are reset, so the next ShowAssemblyDetails reopens
        // it cleanly.
        _showAssemblyDetails = false;
        _dialog?.CloseAsync();
    }

    private async Task<ErrorOr<Success>> GetAssemblyAsync()
    {
        // Without the T1_Grids_Tools right no request is sent and Forbidden is returned.
        bool cancel = !ApplicationSecurity.OneOf([WtRight.T1_Grids_Tools]);
        if (cancel)
        {
            return Error.Forbidden("General.Forbidden", "A 'Forbidden' error has occurred.");
        }

        // For example, Nr 42 gives the filter "nr eq 42", with the class and machine navigations
        // expanded.
        ODataRequest request = new()
        {
            Filter = $"nr eq {Nr}",
            Expand = "classNrNavigation, machineNrNavigation"
        };

        return await ToolsApi.GetToolsAsync(request, CancellationToken)
            .ThenAsync(async result =>
            {
                List<AssembliesViewModel> assemblies = result.Value.Select(x => x.ToViewModel()).ToList();

                foreach (AssembliesViewModel assembly in assemblies)
                {
                    // Pictures are fetched one at a time. On error Drawing keeps its previous
                    // value, and on success it becomes a PNG data URI.
                    ErrorOr<string> adapt = await ToolsApi.GetToolPicAsync(assembly.Nr, cancellationToken: CancellationToken);
                    adapt.SwitchFirst(
                        imageDataBase64 => { assembly.Drawing = $"data:image/png;base64,{imageDataBase64}"; },
                        error => { }
                    );
                }

                // Checked after the picture loop, so an empty result still reaches NotFound here.
                if (assemblies.Count == 0)
                {
                    return Error.NotFound("General.NotFound", "A 'Not Found' error has occurred.");
                }

                // Only the first match is kept, and _rawAssembly is the first entity of the same
                // response.
                _assembly = assemblies[0];
                _rawAssembly = result.Value.FirstOrDefault();

                return (ErrorOr<Success>)Result.Success;
            })
            .ElseDo(errors =>
            {
                // Only the first error's description is logged, but all errors are still returned
                // to the caller.
                LogError($"{Localize[Translations.Messages_General_Error]}: {nameof(ToolsApi)}.{nameof(ToolsApi.GetToolsAsync)}: {errors[0].Description}");
            });
    }

    private async Task GetComponentsAsync()
    {
        // Returns silently, leaving _parts unchanged.
        bool cancel = !ApplicationSecurity.OneOf([WtRight.T1_Grids_Tools]);
        if (cancel)
        {
            return;
        }

        await LoadingState!.DoExecuteAsync(async () =>
        {
            // Selects parts with any ToolParts row for Nr and expands only those rows, so each
            // part carries just its link to this tool.
            ODataRequest request = new()
            {
                Filter = $"ToolParts/any(tp: tp/ToolNr eq {Nr})",
                Expand = $"ToolParts($filter=ToolNr eq {Nr})",
            };

            await (await ToolsApi.GetPartsAsync(request, CancellationToken)).SwitchFirstAsync(
                async result =>
                {
                    List<Part> rawParts = [.. result.Value];

                    foreach (Part p in rawParts)
                    {
                        // The picture is set on the raw Part before mapping, so the view model
                        // built below can carry it. Failed fetches leave Adapt as it was.
                        ErrorOr<string> adapt = await ToolsApi.GetPartPicAsync(p.Id, cancellationToken: CancellationToken);
                        adapt.SwitchFirst(
                            imageDataBase64 => { p.Adapt = $"data:image/png;base64,{imageDataBase64}"; },
                            error => { }
                        );
                    }

                    _parts = rawParts.Select(p => p.ToAssemblyPartViewModel()).ToList();
                },
                error =>
                {
                    // On failure _parts keeps its previous contents.
                    LogError($"{Localize[Translations.Messages_General_Error]}: {nameof(ToolsApi)}.{nameof(ToolsApi.GetPartsAsync)}: {error.Description}");
                    return Task.CompletedTask;
                });

            return Result.Success;
        });
    }

}
