/*
 * Renders a Radzen data grid over the caller's requested entries, built in code, with its column
 * layout taken from GridSettings, which InitializeColumns fills. Plain columns are emitted first
 * and templated columns second, each keyed by its property name. The templates show an image, an
 * amount field that writes straight into the entry, and a delete button that hands the entry to
 * OnRemoveEntry. On first render the grid layout is initialized and saved settings are loaded;
 * errors are logged and a re-render follows. Nothing is drawn until IsGridInitialized is true.
 */
using AntDesign;
using ErrorOr;
using Microsoft.JSInterop;
using MudBlazor;
using Radzen;
using Radzen.Blazor;
using LanriNor.Mobile.Client.UI.Components;
using LanriNor.Mobile.Client.UI.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace LanriNor.Mobile.Client.UI.Pages.Logistics;

public class ToolRequestorGridView : RadzenGridBaseComponent<ToolRequestorGridView, RequestedEntry>
{
    public ToolRequestorGridView() : base()
    {
        // Set in the constructor so the key is already in place when settings are loaded after the
        // first render.
        SettingKey_GridColumnOrder = "tool-requestor-grid-state-csharp";
    }

    /// <summary>
    /// Passed as the grid's Data as is, so the amount template changes these same entry objects,
    /// and adding or removing entries is left to the parent.
    /// </summary>
    [Parameter][EditorRequired]
    public required IList<RequestedEntry> RequestedList { get; set; }

    /// <summary>
    /// Raised by each row's delete button with that row's entry; this component never removes the
    /// entry from RequestedList itself.
    /// </summary>
    [Parameter][EditorRequired]
    public required EventCallback<RequestedEntry> OnRemoveEntry { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Until the base grid reports it is initialized, the component renders nothing at all, not
        // even an empty grid.
        if (IsGridInitialized)
        {
            builder.OpenComponent<RadzenDataGrid<RequestedEntry>>(0);
            // ParentHeight is taken as pixels, so the grid fills the height measured for its
            // parent.
            builder.AddComponentParameter(1, "Style", $"height:{ParentHeight}px");
            builder.AddComponentParameter(2, "Data", RequestedList);
            builder.AddComponentParameter(3, "AllowFiltering", true);
            builder.AddComponentParameter(4, "AllowColumnResize", true);
            builder.AddComponentParameter(5, "AllowSorting", true);
            builder.AddComponentParameter(6, "AllowPaging", true);
            builder.AddComponentParameter(7, "Responsive", true);
            builder.AddComponentParameter(8, "FilterCaseSensitivity", Radzen.FilterCaseSensitivity.CaseInsensitive);
            builder.AddComponentParameter(9, "FilterMode", Radzen.FilterMode.Advanced);
            builder.AddComponentParameter(10, "Density", Radzen.Density.Compact);
            builder.AddComponentParameter(11, "PageSizeOptions", GridPageSizeOptions);
            // A fixed page size of 25 is passed on every render, alongside the choices in
            // GridPageSizeOptions.
            builder.AddComponentParameter(12, "PageSize", 25);
            builder.AddAttribute(13, "Columns", (RenderFragment)(builder2 =>
            {
                // First pass: only columns without a template, which show the raw property value
                // and take their header from GetColumnTitle.
                foreach (var c in GridSettings.Columns.Values.Where(s => !s.HasTemplate))
                {
                    builder2.OpenComponent<RadzenDataGridColumn<RequestedEntry>>(14);
                    builder2.AddComponentParameter(15, "UniqueID", c.UniqueID);
                    builder2.AddComponentParameter(16, "Property", c.Property);
                    builder2.AddComponentParameter(17, "Sortable", c.Sortable);
                    builder2.AddComponentParameter(18, "Filterable", c.Filterable);
                    builder2.AddComponentParameter(19, "Title", GetColumnTitle(c.Property));
                    builder2.AddComponentParameter(20, "TextAlign", c.TextAlign);
                    builder2.AddComponentParameter(21, "OrderIndex", c.OrderIndex);
                    builder2.AddComponentParameter(22, "Visible", c.Visible);
                    builder2.AddComponentParameter(23, "MinWidth", c.MinWidth);
                    builder2.AddComponentParameter(24, "Width", c.Width);
                    builder2.AddComponentParameter(25, "MaxWidth", c.MaxWidth);
                    builder2.AddComponentParameter(26, "Reorderable", c.Reorderable);
                    builder2.AddComponentParameter(27, "Pickable", c.Pickable);
                    builder2.AddComponentParameter(28, "Frozen", c.Frozen);
                    builder2.AddComponentParameter(29, "SortOrder", c.SortOrder);
                    // Keying by property keeps each column component matched to its own settings
                    // when columns are reordered or hidden; the five property names are distinct,
                    // so the keys are unique.
                    builder2.SetKey(c.Property);
                    builder2.CloseComponent();
                }

                // Second pass: templated columns, rendered with their own sequence numbers so the
                // render tree keeps them apart from the plain columns.
                foreach (var settings in RadzenGridSettingsExtensions.FindTemplatedColumns<RequestedEntry>(GridSettings.Columns.Values))
                {
                    builder2.OpenComponent<RadzenDataGridColumn<RequestedEntry>>(30);
                    builder2.AddComponentParameter(31, "UniqueID", settings.UniqueID);
                    builder2.AddComponentParameter(32, "Property", settings.Property);
                    builder2.AddComponentParameter(33, "Sortable", settings.Sortable);
                    builder2.AddComponentParameter(34, "Filterable", settings.Filterable);
                    builder2.AddComponentParameter(35, "Title", GetColumnTitle(settings.Property));
                    builder2.AddComponentParameter(36, "TextAlign", settings.TextAlign);
                    builder2.AddComponentParameter(37, "OrderIndex", settings.OrderIndex);
                    builder2.AddComponentParameter(38, "Visible", settings.Visible);
                    builder2.AddComponentParameter(39, "MinWidth", settings.MinWidth);
                    builder2.AddComponentParameter(40, "Width", settings.Width);
                    builder2.AddComponentParameter(41, "MaxWidth", settings.MaxWidth);
                    builder2.AddComponentParameter(42, "Reorderable", settings.Reorderable);
                    builder2.AddComponentParameter(43, "Pickable", settings.Pickable);
                    builder2.AddComponentParameter(44, "Frozen", settings.Frozen);
                    builder2.AddComponentParameter(45, "SortOrder", settings.SortOrder);
                    builder2.AddAttribute(46, "Template", (RenderFragment<RequestedEntry>)(data => builder3 =>
                    {
                        // Runs the stored template for the current row, so the column shows the
                        // image, amount field or delete button instead of the property value.
                        builder3.AddContent(47, settings.Template.Invoke(data));
                    }));
                    builder2.SetKey(settings.Property);
                    builder2.CloseComponent();
                }
            }));
            // Captures the live grid into DataGrid each time the grid instance is created.
            builder.AddComponentReferenceCapture(48, reference => DataGrid = (RadzenDataGrid<RequestedEntry>)reference);
            builder.CloseComponent();
        }
    }

    /// <summary>
    /// The image source is the entry's Image string, so an empty string gives an empty Src; a null
    /// Image would throw on Length. The width is fixed at 5vw.
    /// </summary>
    private RenderFragment<RequestedEntry> ImageTemplate
    {
        get
        {
            return (entry) =>
            {
                return builder =>
                {
                    builder.OpenComponent<AntDesign.Image>(49);
                    builder.AddComponentParameter(50, "Src", entry.Image.Length > 0 ? entry.Image : string.Empty);
                    builder.AddComponentParameter(51, "Width", "5vw");
                    builder.CloseComponent();
                };
            };
        }
    }

    /// <summary>
    /// The numeric field allows whole values from 1 to 256 * 256 = 65536. ValueChanged assigns
    /// straight to entry.Amount and raises no callback, so typing 3 sets Amount to 3 on the very
    /// object held in RequestedList.
    /// </summary>
    private RenderFragment<RequestedEntry> AmountTemplate
    {
        get
        {
            return (entry) =>
            {
                return builder =>
                {
                    builder.OpenComponent<MudNumericField<int>>(52);
                    builder.AddComponentParameter(53, "Min", 1);
                    builder.AddComponentParameter(54, "Max", 256 * 256);
                    builder.AddComponentParameter(55, "Step", 1);
                    builder.AddComponentParameter(56, "Variant", MudBlazor.Variant.Outlined);
                    builder.AddComponentParameter(57, "Margin", MudBlazor.Margin.Dense);
                    builder.AddComponentParameter(58, "Style", "width:6rem");
                    builder.AddComponentParameter(59, "Value", entry.Amount);
                    builder.AddComponentParameter(60, "ValueChanged", EventCallback.Factory.Create<int>(this, value => entry.Amount = value));
                    builder.CloseComponent();
                };
            };
        }
    }

    /// <summary>
    /// The icon is passed as inline SVG path markup. A click calls OnRemoveEntry with the entry
    /// captured for this row, not with the current selection.
    /// </summary>
    private RenderFragment<RequestedEntry> DeleteTemplate
    {
        get
        {
            return (entry) =>
            {
                return builder =>
                {
                    builder.OpenComponent<MudIconButton>(61);
                    builder.AddComponentParameter(62, "Icon", "<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M16 9v10H8V9h8m-1.5-6h-5l-1 1H5v2h14V4h-3.5l-1-1zM18 7H6v12c0 1.1.9 2 2 2h8c1.1 0 2-.9 2-2V7z\"/>");
                    builder.AddComponentParameter(63, "Color", MudBlazor.Color.Error);
                    builder.AddComponentParameter(64, "Size", MudBlazor.Size.Small);
                    builder.AddComponentParameter(65, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnRemoveEntry.InvokeAsync(entry)));
                    builder.CloseComponent();
                };
            };
        }
    }

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            // ThenAsync runs LoadMySettingsAsync only if InitializeGridLayoutAsync succeeded; a
            // layout error skips the settings load and becomes the result. Both steps run inside
            // LoadingState.DoExecuteAsync.
            var initResult = await LoadingState.DoExecuteAsync(async () =>
            {
                return await (await InitializeGridLayoutAsync()).ThenAsync(async _ =>
                {
                    return await LoadMySettingsAsync();
                });
            });

            // Success needs no action; on failure only the first error's description is logged,
            // and the component still re-renders below.
            initResult.SwitchFirst(
                _ => { },
                error => LogError($"An error occured while initializing the tool requestor grid: {error.Description}"));

            // Blazor does not re-render after OnAfterRenderAsync on its own. This call lets
            // BuildRenderTree run again, now that initialization may have set IsGridInitialized.
            StateHasChanged();
        }
    }

    /// <summary>
    /// Fills three maps keyed by the same five names: Image, Type, Description, Amount and Nr.
    /// OrderIndex 0 to 4 gives the default column order. Image and Nr are locked: no sorting,
    /// filtering, reordering or picking, and Image is also frozen. Amount keeps sorting but not
    /// filtering, and Nr carries the delete button.
    /// </summary>
    protected override void InitializeColumns()
    {
        // Every field maps to an OData name identical to itself.
        GridFieldNameODataMappings = new Dictionary<string, string>
        {
            { "Image", "Image" },
            { "Type", "Type" },
            { "Description", "Description" },
            { "Amount", "Amount" },
            { "Nr", "Nr" },
        };

        GridSettings = new RadzenGridSettings
        {
            Columns = new Dictionary<string, RadzenColumnSettings>
            {
                {
                    "Image",
                    new RadzenColumnSettings<RequestedEntry>
                    {
                        Property = "Image",
                        OrderIndex = 0,
                        Visible = true,
                        HasTemplate = true,
                        Template = ImageTemplate,
                        MinWidth = "6rem",
                        Width = "6rem",
                        Sortable = false,
                        Filterable = false,
                        Reorderable = false,
                        Pickable = false,
                        Frozen = true
                    }
                },
                {
                    "Type",
                    new RadzenColumnSettings
                    {
                        Property = "Type",
                        OrderIndex = 1,
                        Visible = true
                    }
                },
                {
                    "Description",
                    new RadzenColumnSettings
                    {
                        Property = "Description",
                        OrderIndex = 2,
                        Visible = true
                    }
                },
                {
                    "Amount",
                    new RadzenColumnSettings<RequestedEntry>
                    {
                        Property = "Amount",
                        OrderIndex = 3,
                        Visible = true,
                        HasTemplate = true,
                        Template = AmountTemplate,
                        Width = "8rem",
                        Filterable = false
                    }
                },
                {
                    "Nr",
                    new RadzenColumnSettings<RequestedEntry>
                    {
                        Property = "Nr",
                        OrderIndex = 4,
                        Visible = true,
                        HasTemplate = true,
                        Template = DeleteTemplate,
                        Width = "3.5rem",
                        Sortable = false,
                        Filterable = false,
                        Reorderable = false,
                        Pickable = false
                    }
                },
            }
        };

        // Image and Nr get empty headers, Amount a literal untranslated title, and Type and
        // Description localized titles.
        GridColumTitles = new Dictionary<string, string>
        {
            { "Image", string.Empty },
            { "Type", Domain.Localization.Translations.Toolrequestor_Type_Text },
            { "Description", Domain.Localization.Translations.Components_Descript_Title },
            { "Amount", "Amount" },
            { "Nr", string.Empty }
        };
    }

    /// <summary>
    /// There is nothing to load, because the grid's Data is bound straight to RequestedList.
    /// </summary>
    protected override Task OnGridLoadDataAsync(LoadDataArgs args)
    {
        return Task.CompletedTask;
    }
}
