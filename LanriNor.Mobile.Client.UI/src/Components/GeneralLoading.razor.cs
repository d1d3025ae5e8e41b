/*
 * Shows a loading indicator whose visibility follows a shared injected loading state and
 * re-renders whenever that state signals a change.
 */
using Microsoft.AspNetCore.Components;
using MudBlazor;

using LanriNor.Mobile.Client.UI.Features.States;


namespace LanriNor.Mobile.Client.UI.Components;

public partial class GeneralLoading
{
    [Parameter] public bool IsLoading { get; set; } = false;
    [Parameter] public string? Tip { get; set; }

    [Inject] GeneralLoadingState LoadingState { get; set; } = null!;

    protected override void OnInitialized()
    {
        // InvokeAsync runs the copy and re-render on the component's dispatcher, wherever OnChange
        // is raised.
        LoadingState.OnChange += async () => await InvokeAsync(() =>
        {
            IsLoading = LoadingState.IsLoading;
            StateHasChanged();
        });

        base.OnInitialized();
    }
}
