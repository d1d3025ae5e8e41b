/*
 * Shows one part's details in a dialog that opens on demand. ShowComponentDetails first loads the
 * part through GetComponentAsync, then builds the title and sets the flag that displays the
 * dialog. The cancel handler clears that flag and closes the dialog. Loading needs the HeadOpRead
 * right and queries parts by the Nr parameter, with class and state-change rows expanded. It fills
 * the shared fields _part, _wearPart and _status, then fetches the picture, and it logs any
 * failure instead of throwing.
 */
using ErrorOr;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;
using LanriNor.Mobile.Client.Application.Features.RemoteApis;
using LanriNor.Mobile.Client.Application.Http.OData;
using LanriNor.Mobile.Client.Application.Http.Tools;
using LanriNor.Mobile.Client.Domain.Localization;
using LanriNor.Mobile.Client.UI.Pages;
using LanriNor.Mobile.Shared.Domain.Entities.Data;
using LanriNor.Mobile.Shared.Domain.Models;

namespace LanriNor.Mobile.Client.UI.Components;

public partial class ComponentDetail : WtComponentBase
{
    [Inject] private IToolsApi ToolsApi { get; set; }
    [Parameter] public int Nr { get; set; }

    private Part _part = new();
    private string _title = string.Empty;
    private string _wearPart = string.Empty;
    private string _status = string.Empty;
    /// <summary>
    /// Keys are ChangeToState values as strings; key "1" also covers a part with no state-change
    /// rows.
    /// </summary>
    private Dictionary<string, string> _statusDictionary = new()
    {
        { "1", Translations.Status_Editable_Text},
        { "2", Translations.Status_Released_Text},
        { "3", Translations.Status_Locked_Text},
        { "4", Translations.Status_Archived_Text}
    };

    private bool _showComponentDetails;
    private MudDialog _dialog = null!;

    private async Task ShowComponentDetails()
    {
        await GetComponentAsync();

        // The title is built even when loading was skipped or failed, so it then shows the number
        // of whatever _part still holds, such as the initial empty part.
        _title = Localize[Translations.Part_Part_Label] + "# " + _part.Nr;
        _showComponentDetails = true;
        // Re-renders so the dialog appears once the awaited load has finished.
        StateHasChanged();
    }

    private void HandleComponentDetailsModalCancel()
    {
        _showComponentDetails = false;
        // The flag alone hides the dialog, and the close call is not awaited.
        _dialog?.CloseAsync();
    }

    private async Task GetComponentAsync()
    {
        // Without the right, nothing loads and nothing is logged, so the fields keep their earlier
        // values.
        if(!ApplicationSecurity.OneOf([WtRight.HeadOpRead]))
        {
            return;
        }

        await LoadingState.DoExecuteAsync(async () =>
        {
            // Nr is concatenated into the filter, so Nr 42 gives "Nr eq 42".
            var request = new ODataRequest
            {
                Filter = "Nr eq " + Nr,
                Expand = "uclassNavigation, rcParts"
            };
            var response = await ToolsApi.GetPartsAsync(request, CancellationToken);

            await response.SwitchFirstAsync(
                async result =>
                {
                    // The filter on Nr assumes Nr is unique. A part that no longer exists is only
                    // logged, like a failed request.
                    if (!result.Value.Any())
                    {
                        LogError($"{nameof(ToolsApi)}.{nameof(ToolsApi.GetPartsAsync)}: {Error.NotFound().Description}");
                        return;
                    }

                    _part = result.Value.First();
                    _wearPart = _part.WearPart.ToString();
                    // No state-change rows means the part is still editable; otherwise the last
                    // row's ChangeToState picks the label, and a state outside 1–4 shows no
                    // label.
                    _status = _part.Rcparts.Count <= 0
                        ? _statusDictionary["1"]
                        : _statusDictionary.GetValueOrDefault(_part.Rcparts.Last().ChangeToState.ToString(), string.Empty);

                   // The picture is requested only after a part was found, and a failed picture
                   // request is silently ignored.
                   var picResponse = await ToolsApi.GetPartPicAsync(_part.Id, null!, CancellationToken);
                   picResponse.SwitchFirst(picResult =>
                   {
                       // The returned base64 text becomes a PNG data URI, stored in Adapt for
                       // display.
                       _part.Adapt = "data:image/png;base64," + picResult;
                   }, _ => { }); 
               },
                error =>
                {
                    LogError($"{nameof(ToolsApi)}.{nameof(ToolsApi.GetPartsAsync)}: {error.Description}");
                    return Task.CompletedTask;
                });

            // Success is returned whatever the lookup outcome, since errors were already handled
            // inside.
            return Result.Success;
        });
    }
}
