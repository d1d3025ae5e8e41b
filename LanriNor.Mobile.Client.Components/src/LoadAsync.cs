/*
 * Generic Blazor loader over ErrorOr: _result is null while a load runs, otherwise it holds what
 * LoadFunction returned, and BuildRenderTree picks a spinner, a list of alerts or the content from
 * that state. A parent can keep a reference to the component and call ReloadAsync to run the load
 * again.
 */
using ErrorOr;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace LanriNor.Mobile.Client.Components;

/// <summary>
/// Runs LoadFunction on first render and on ReloadAsync; shows a spinner while it runs, the errors when it
/// fails, and ChildContent with the loaded value when it succeeds.
/// </summary>
public class LoadAsync<T> : ComponentBase
{
    /// <summary>
    /// Null means the load is still running, which the render shows as a spinner.
    /// </summary>
    private ErrorOr<T>? _result;

    [Parameter, EditorRequired] public Func<Task<ErrorOr<T>>> LoadFunction { get; set; } = default!;

    [Parameter] public RenderFragment<T>? ChildContent { get; set; }

    protected override Task OnInitializedAsync() => ReloadAsync();

    public async Task ReloadAsync()
    {
        // Clearing the result and rendering first makes a reload show the spinner instead of the
        // stale content.
        _result = null;
        StateHasChanged();
        // An exception thrown by LoadFunction propagates; _result then stays null and the spinner
        // stays.
        _result = await LoadFunction();
        StateHasChanged();
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (_result is not { } result)
        {
            builder.OpenComponent<MudProgressLinear>(0);
            builder.AddComponentParameter(1, "Indeterminate", true);
            builder.AddComponentParameter(2, "Color", Color.Primary);
            builder.CloseComponent();
        }
        else if (result.IsError)
        {
            foreach (var error in result.Errors)
            {
                // Each error gets its own MudAlert showing its Description.
                builder.OpenComponent<MudAlert>(3);
                builder.AddComponentParameter(4, "Severity", Severity.Error);
                builder.AddComponentParameter(5, "ChildContent", (RenderFragment)(b => b.AddContent(6, error.Description)));
                builder.CloseComponent();
            }
        }
        else
        {
            // With no ChildContent nothing is rendered for a successful result.
            builder.AddContent(7, ChildContent?.Invoke(result.Value));
        }
    }
}
