namespace LanriNor.Mobile.Client.UI.Features;

/// <summary>
/// The breadcrumb path of the open page and its help hash, shown by the layout.
/// </summary>
public class PagePathService
{
    public event Action? OnChange;

    public string Path { get; private set; } = string.Empty;

    public string Hash { get; private set; } = string.Empty;

    public void SetPathData(string pageTitle, string pageIconColors)
    {
        Path = pageTitle;
        Hash = pageIconColors;
        OnChange?.Invoke();
    }
}
