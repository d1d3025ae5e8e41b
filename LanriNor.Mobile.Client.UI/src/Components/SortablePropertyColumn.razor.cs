using System.Linq.Expressions;

using DevExpress.Blazor;

using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;

using LanriNor.Mobile.Client.Domain.Localization;

namespace LanriNor.Mobile.Client.UI.Components;

/// <summary>
/// Grid column component that resolves the display title from <see cref="TitleKey"/> via
/// <see cref="IStringLocalizer{T}"/> and determines whether the column is hidden
/// (i.e. should not be displayed in the grid).
/// </summary>
/// <typeparam name="TItem">The row model type of the grid.</typeparam>
/// <typeparam name="TProp">The column's value type.</typeparam>
public class SortablePropertyColumn<TItem, TProp> : ComponentBase
{
    /// <summary>The expression pointing to the model property associated with this column.</summary>
    [Parameter]
    public Expression<Func<TItem, TProp>>? Property { get; set; }

    /// <summary>The title key of the column to display; the column is hidden unless it equals <see cref="TitleKey"/>.</summary>
    [Parameter]
    public string? DisplayFor { get; set; }

    /// <summary>The <see cref="Translations"/> constant key used to resolve the default title.</summary>
    [Parameter, EditorRequired]
    public required string TitleKey { get; set; }

    /// <summary>The resolved localized title for this column.</summary>
    [Parameter]
    public string? Title { get; set; }

    /// <summary>When <see langword="true"/> the column is excluded from the grid column list.</summary>
    [Parameter]
    public bool Hidden { get; set; }

    [Inject] private IStringLocalizer<Translations> Localize { get; set; } = default!;

    /// <summary>
    /// Runs once per component instance, before the grid reads Title and Hidden.
    /// </summary>
    protected override void OnInitialized()
    {
        // The parameter value of Title is overwritten here, so a Title passed by the parent never
        // survives initialization.
        Title = Localize[TitleKey];
        // Hidden is computed once, so a DisplayFor that changes after first render does not unhide
        // or hide the column; a null or empty DisplayFor always hides it.
        Hidden = string.IsNullOrEmpty(DisplayFor) || DisplayFor != TitleKey;
        base.OnInitialized();
    }
}
