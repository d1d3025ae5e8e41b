using System.Text.Json;
using System.Text.Json.Serialization;

namespace LanriNor.Mobile.Client.Docs.Data;

/// <summary>
/// JSON root of the navigation tree; null members are left out when saving.
/// </summary>
public class DocRootNode
{
    /// <summary>
    /// Serializer configuration.
    /// </summary>
    private static readonly JsonSerializerOptions JsonSerializerOptions = new JsonSerializerOptions()
    {
        WriteIndented = true,
        DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull
    };

    /// <summary>
    /// Gets or sets the tree nodes.
    /// </summary>
    public List<DocTreeNode> Children { get;set; }

    /// <summary>
    /// Loads a node from a file.
    /// </summary>
    /// <param name="path">The file path.</param>
    public static DocRootNode LoadFromFile(string path)
    {
        var serializedString = File.ReadAllText(path);
        // The file's JSON property names must match these member names exactly, since no naming
        // policy is set for reading.
        return JsonSerializer.Deserialize<DocRootNode>(serializedString);
    }

    /// <summary>
    /// Saves the node to a file.
    /// </summary>
    /// <param name="path">The file path.</param>
    /// <param name="docRootNode">The node to be saved.</param>
    public static void SaveToFile(string path, DocRootNode docRootNode)
    {
        // File.Create truncates an existing file, so a save always replaces the whole tree.
        using (var fileStream = File.Create(path))
        {
            JsonSerializer.Serialize(fileStream, docRootNode, JsonSerializerOptions);
        }
    }
}
