// Stand-in for the DevExpress.Blazor chart parts the client uses: each series is drawn as labelled HTML bars.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace DevExpress.Blazor;

public enum ChartLabelOverlap { Hide }
public enum ChartContinuousSeriesHoverMode { ShowPointMarkerAndHighlightNearestNeighbours }
public enum RelativePosition { Inside, Outside }
public enum HorizontalAlignment { Left, Center, Right }
public enum VerticalEdge { Top, Bottom }
public enum Orientation { Horizontal, Vertical }

public class ChartSeriesPoint
{
    public string? SeriesName { get; init; }
    public object? Argument { get; init; }
    public object? Value { get; init; }

    public RenderFragment Render(Func<ChartSeriesPoint, RenderFragment> template) => template(this);
}

public class ChartTooltipData
{
    public ChartSeriesPoint Point { get; init; } = new();
}

internal interface IChartSeries
{
    string? Name { get; }
    IEnumerable<ChartSeriesPoint> Points(System.Collections.IEnumerable data);
}

public abstract class DxChartBase : ComponentBase
{
    internal string? Title { get; set; }

    internal abstract void Add(IChartSeries series);
}

public class DxChart<T> : DxChartBase
{
    private readonly List<IChartSeries> _series = new();

    [Parameter] public IEnumerable<T>? Data { get; set; }
    [Parameter] public string? Width { get; set; }
    /// <summary>
    /// LabelOverlap is accepted but never read in this stub, unlike DevExpress, where it decides
    /// how overlapping point labels are handled.
    /// </summary>
    [Parameter] public ChartLabelOverlap LabelOverlap { get; set; }
    [Parameter] public RenderFragment? ChildContent { get; set; }

    internal bool IsPie { get; init; }

    internal override void Add(IChartSeries series)
    {
        if (!_series.Contains(series))
        {
            _series.Add(series);
            StateHasChanged();
        }
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "dx-chart");
        builder.AddAttribute(2, "style", $"width:{Width ?? "100%"}");
        builder.OpenComponent<CascadingValue<object>>(3);
        builder.AddComponentParameter(4, "Value", this);
        builder.AddComponentParameter(5, "IsFixed", true);
        builder.AddComponentParameter(6, "ChildContent", ChildContent);
        builder.CloseComponent();
        if (Title is not null)
        {
            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "style", "font-weight:600;text-align:center;margin:0.5rem");
            builder.AddContent(9, Title);
            builder.CloseElement();
        }

        foreach (var series in _series)
        {
            var points = series.Points(Data ?? Enumerable.Empty<T>()).ToList();
            var values = points.Select(p => Convert.ToDouble(p.Value ?? 0)).ToList();
            double max = IsPie ? values.Sum() : values.DefaultIfEmpty(0).Max();
            for (int i = 0; i < points.Count; i++)
            {
                double share = max > 0 ? values[i] / max * 100 : 0;
                builder.OpenElement(10, "div");
                builder.AddAttribute(11, "style", "display:flex;align-items:center;gap:0.5rem;font-size:0.8rem");
                builder.OpenElement(12, "span");
                builder.AddAttribute(13, "style", "flex:0 0 35%;overflow:hidden;text-overflow:ellipsis;white-space:nowrap");
                builder.AddContent(14, points[i].Argument is DateTime d ? d.ToString("d") : points[i].Argument);
                builder.CloseElement();
                builder.OpenElement(15, "span");
                builder.AddAttribute(16, "title", $"{points[i].Argument}: {points[i].Value}");
                builder.AddAttribute(17, "style", $"height:0.9rem;background:#1e88e5;width:{share:0.#}%");
                builder.CloseElement();
                builder.AddContent(18, IsPie ? $"{points[i].Value} ({share:0.#} %)" : points[i].Value);
                builder.CloseElement();
            }
        }

        builder.CloseElement();
    }
}

public class DxPieChart<T> : DxChart<T>
{
    public DxPieChart() => IsPie = true;

    /// <summary>
    /// Diameter and InnerDiameter are ignored here. In DevExpress they size the pie, and an
    /// InnerDiameter above zero makes it a doughnut.
    /// </summary>
    [Parameter] public double? Diameter { get; set; }
    [Parameter] public double InnerDiameter { get; set; }
}

/// <summary>The fields take the data item as dynamic, since Razor cannot infer the item type beside the given TArgument and TValue.</summary>
public abstract class DxChartSeriesBase<TArgument, TValue> : ComponentBase, IChartSeries
{
    [CascadingParameter] public object? Chart { get; set; }
    [Parameter] public string? Name { get; set; }
    [Parameter] public Func<dynamic, TArgument>? ArgumentField { get; set; }
    [Parameter] public Func<dynamic, TValue>? ValueField { get; set; }
    [Parameter] public Func<IEnumerable<TValue>, TValue>? SummaryMethod { get; set; }

    protected override void OnParametersSet() => (Chart as DxChartBase)?.Add(this);

    public IEnumerable<ChartSeriesPoint> Points(System.Collections.IEnumerable data) =>
        data.Cast<object>()
            .GroupBy(ArgumentField!)
            .Select(g => new ChartSeriesPoint
            {
                SeriesName = Name,
                Argument = g.Key,
                Value = SummaryMethod is null ? ValueField!(g.First()) : SummaryMethod(g.Select(ValueField!)),
            });
}

public class DxChartBarSeries<TArgument, TValue> : DxChartSeriesBase<TArgument, TValue> { }

public class DxChartLineSeries<TArgument, TValue> : DxChartSeriesBase<TArgument, TValue>
{
    /// <summary>
    /// HoverMode has no effect, since the stub renders no interactive points.
    /// </summary>
    [Parameter] public ChartContinuousSeriesHoverMode HoverMode { get; set; }
}

public class DxPieChartSeries<TArgument, TValue> : DxChartSeriesBase<TArgument, TValue> { }

public class DxChartTitle : ComponentBase
{
    [CascadingParameter] public object? Chart { get; set; }
    [Parameter] public string? Text { get; set; }

    protected override void OnParametersSet()
    {
        if (Chart is DxChartBase chart)
        {
            chart.Title = Text;
        }
    }
}

/// <summary>
/// The legend renders nothing and its settings are never read, unlike DevExpress, which draws a
/// legend placed by them.
/// </summary>
public class DxChartLegend : ComponentBase
{
    [Parameter] public bool Visible { get; set; } = true;
    [Parameter] public RelativePosition Position { get; set; }
    [Parameter] public HorizontalAlignment HorizontalAlignment { get; set; }
    [Parameter] public VerticalEdge VerticalAlignment { get; set; }
    [Parameter] public Orientation Orientation { get; set; }
}

/// <summary>
/// Tooltip settings and the template are stored but never used; each bar's title attribute is the
/// only hover text, whereas DevExpress shows the template on hover.
/// </summary>
public class DxChartTooltip : ComponentBase
{
    [Parameter] public bool Enabled { get; set; }
    [Parameter] public RelativePosition Position { get; set; }
    [Parameter] public RenderFragment<ChartTooltipData>? ChildContent { get; set; }
}
