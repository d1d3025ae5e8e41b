namespace LanriNor.Mobile.Client.Docs.Data;

/// <summary>
/// Node of the navigation tree; a folder node holds Children, a page node holds its per-language
/// URLs.
/// </summary>
public class DocTreeNode
{
    /// <summary>
    /// The node name.
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// The file name.
    /// </summary>
    public string FileName { get; set; }

    /// <summary>
    /// The folder name.
    /// </summary>
    public string FolderName { get; set; }

    /// <summary>
    /// The node unique id.
    /// </summary>
    public string Id { get; set; } = Guid.NewGuid().ToString();

    /// <summary>
    /// The children node.
    /// </summary>
    public List<DocTreeNode> Children { get; set; }

    /// <summary>
    /// The URLs for each language.
    /// </summary>
    public Dictionary<string, string> LangUrls { get; set; } = [];
}
