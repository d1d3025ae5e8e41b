/*
 * Builds the documentation navigation from tree.json and picks the page to open on first render. A
 * node named by the "id" query value, optionally followed by "#anchor", is selected and announced
 * through INavEvent as a DocReader with a "Node" parameter. Without a match, the first child of a
 * top-level node whose name contains "release notes" is used instead. When a matched link carries
 * an anchor, the page is then scrolled to it through JavaScript.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;

using LanriNor.Mobile.Client.Docs.Application.NavEvents;
using LanriNor.Mobile.Client.Docs.Data;

namespace LanriNor.Mobile.Client.Docs.Components;

public partial class NavBar
{
    /// <summary>
    /// Holds top-level nodes only; deeper nodes stay reachable through their Children.
    /// </summary>
    private readonly List<DocTreeNode> _nodes = [];

    private DocTreeNode _selectedNode;

    [Inject]
    private INavEvent NavEvent { get; set; }

    [Inject]
    private NavigationManager NavigationManager { get; set; }

    /// <summary>
    /// Announces the current selection as a DocReader page; nothing happens while no node is
    /// selected.
    /// </summary>
    private void OnSelectedNodeChanged()
    {
        if (_selectedNode != null)
        {
            Dictionary<string, object> parameters = new()
            {
                { "Node", _selectedNode },
            };

            NavEvent.OnNavEvent(typeof(DocReader), parameters);
        }
    }

    [Inject]
    protected IJSRuntime JS { get; set; }

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        // Loading runs once per component instance, after the first render, where JavaScript
        // interop is available.
        if (!firstRender)
        {
            return;
        }

        try
        {
            var docTreeFile = ResolveDocTreeFilePath();
            var docRootNode = LoadDocTree(docTreeFile);

            var targetedNode = TryFindNodeFromQuery(docRootNode, out var anchor);

            if (targetedNode is null)
            {
                ApplyReleaseNotesFallback();
            }
            else
            {
                _selectedNode = targetedNode;
            }

            // Re-renders to show the loaded nodes and the selection; the nav event has already
            // been raised.
            StateHasChanged();

            if (targetedNode is not null && !string.IsNullOrWhiteSpace(anchor))
            {
                // The half-second pause leaves time for the re-render and page load started by the
                // selection before scrolling to the anchor element.
                await Task.Delay(500);
                await JS.InvokeVoidAsync("scrollToInDocument", anchor);
            }
        }
        catch (Exception ex)
        {
            // Any failure, such as a missing tree file, is only written to the console, and the
            // bar keeps whatever nodes were already added.
            Console.WriteLine(ex);
        }
    }

    private static string ResolveDocTreeFilePath()
    {
        var parent = Path.GetFullPath(
            Path.Combine(
                Path.GetFullPath(
                    Path.Combine(
                        Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location),
                        "..")),
                "Server.Api"));

        return Path.Combine(parent, "wwwroot", "Docs", "tree.json");
    }

    private DocRootNode LoadDocTree(string docTreeFile)
    {
        var docRootNode = DocRootNode.LoadFromFile(docTreeFile);

        if (docRootNode.Children is not null)
        {
            _nodes.AddRange(docRootNode.Children);
        }

        return docRootNode;
    }

    private DocTreeNode TryFindNodeFromQuery(DocRootNode docRootNode, out string anchor)
    {
        anchor = null;

        if (!NavigationManager.Uri.Contains('?'))
        {
            return null;
        }

        // Only the text between the first and any second '?' is used as the query.
        var queryString = NavigationManager.Uri.Split('?')[1];

        // Takes the first pair whose key starts with "id". For "?lang=en&id=setup#install" this is
        // "id=setup#install".
        var idWithValue = queryString.Split('&').FirstOrDefault(x => x.StartsWith("id"));

        if (string.IsNullOrWhiteSpace(idWithValue))
        {
            return null;
        }

        var id = ExtractIdAndAnchor(idWithValue, out anchor);

        // Matches Id without regard to case, at every depth of the tree.
        var targetedNode = CollectAllNodes(docRootNode).Find(x => x.Id.Equals(id, StringComparison.OrdinalIgnoreCase));

        if (targetedNode is not null)
        {
            RaiseNavEventForNode(targetedNode);
        }

        return targetedNode;
    }

    private static string ExtractIdAndAnchor(string idWithValue, out string anchor)
    {
        anchor = null;

        // For "id=setup#install" this yields id "setup" and anchor "install". A pair with no '='
        // throws an index error, which OnAfterRenderAsync catches.
        var id = idWithValue.Split('=')[1];

        if (id.Contains('#'))
        {
            anchor = id.Split('#')[1];
            id = id.Split('#')[0];
        }

        return id;
    }

    /// <summary>
    /// Walks the tree depth-first in pre-order, so each node comes before its descendants and Find
    /// returns the first match in that order.
    /// </summary>
    private static List<DocTreeNode> CollectAllNodes(DocRootNode docRootNode)
    {
        var sink = new List<DocTreeNode>();

        if (docRootNode.Children is null)
        {
            return sink;
        }

        foreach (var child in docRootNode.Children)
        {
            sink.Add(child);
            CollectDescendants(child, sink);
        }

        return sink;
    }

    private static void CollectDescendants(DocTreeNode node, List<DocTreeNode> sink)
    {
        if (node.Children is null)
        {
            return;
        }

        foreach (var grandchild in node.Children)
        {
            sink.Add(grandchild);
            CollectDescendants(grandchild, sink);
        }
    }

    /// <summary>
    /// Searches only top-level nodes, by case-insensitive name containment. If the section is
    /// missing or has no children, this does nothing and nothing is selected.
    /// </summary>
    private void ApplyReleaseNotesFallback()
    {
        var releaseNotes = _nodes.Find(x => x.Name.Contains("release notes", StringComparison.OrdinalIgnoreCase));

        if (releaseNotes is null || releaseNotes.Children is null || releaseNotes.Children.Count == 0)
        {
            return;
        }

        var firstPage = releaseNotes.Children[0];

        RaiseNavEventForNode(firstPage);

        _selectedNode = firstPage;
    }

    /// <summary>
    /// The "Node" key carries the same name as DocReader's Node parameter.
    /// </summary>
    private void RaiseNavEventForNode(DocTreeNode node)
    {
        var parameters = new Dictionary<string, object>
        {
            { "Node", node },
        };

        NavEvent.OnNavEvent(typeof(DocReader), parameters);
    }
}
