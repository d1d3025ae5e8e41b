using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;

namespace LanriNor.Mobile.Client.Docs.Data;

/// <summary>
/// Doc root node service.
/// </summary>
public static partial class DocRootNodeExtensions
{
    /// <summary>
    /// Only numbers regex.
    /// </summary>
    [GeneratedRegex(@"^[0-9]*$")]
    private static partial Regex OnlyNumbersRegex();

    /// <summary>
    /// Loads the tree from a file.
    /// </summary>
    /// <param name="docRootNode">The root node.</param>
    /// <param name="path">The file path.</param>
    public static void Load(this DocRootNode docRootNode, string path)
    {             
        // Children must be non-null here; the list instance is kept and refilled so holders of it
        // see the loaded tree.
        docRootNode.Children.Clear();
        docRootNode.Children.AddRange(DocRootNode.LoadFromFile(path).Children);
    }

    /// <summary>
    /// Saves the tree to a file.
    /// </summary>
    /// <param name="docRootNode">The root node.</param>
    /// <param name="path">The file path.</param>
    public static void Save(this DocRootNode docRootNode, string path)
    {
        DocRootNode.SaveToFile(path, docRootNode);
    }

    /// <summary>
    /// Loads the node tree directly from folder structure.
    /// </summary>
    /// <param name="docRootNode">The root node.</param>
    /// <param name="path">The directory.</param>
    public static void LoadFromDirectoryStructure(this DocRootNode docRootNode, string path)
    {
        docRootNode.Children?.Clear();
        docRootNode.Children ??= [];
        // The full path makes folder comparisons independent of the working directory.
        ListFolder(docRootNode.Children, [], Path.GetFullPath(path)); 
    }

    /// <summary>
    /// Builds the path based on parents collection.
    /// </summary>
    /// <param name="parents">The parents.</param>
    private static string GetPathFromParents(List<DocTreeNode> parents)
    {
        var path = string.Empty;

        foreach (var parent in parents)
        {
            // Parents are ordered nearest first, so prepending builds the path from the root;
            // parents [b, a] give "a/b/".
            path = $"{parent.FolderName}/{path}";
        }

        return path;
    }

    /// <summary>
    /// Reads a single node (file).
    /// </summary>
    /// <param name="languages">The languages list.</param>
    /// <param name="containerCollection">The collection of container nodes.</param>
    /// <param name="parents">The parent nodes.</param>
    /// <param name="fileName">The file name.</param>
    private static void ListFile(List<string> languages, List<DocTreeNode> containerCollection, List<DocTreeNode> parents, string fileName)
    {
        var entry = new DocTreeNode();
        containerCollection.Add(entry);

        entry.FileName = fileName;
        entry.Name = entry.FileName;
        // parents[0] is the folder holding this file, so a file is only listed inside a folder
        // that has index files.
        entry.FolderName = parents[0].FolderName; // current folder directory
        entry.GenerateId();

        var pathPrefix = GetPathFromParents(parents);

        languages.ForEach(x => 
        {
            // One URL per language, e.g. "a/b/page.en.md" for file "page" and language "en".
            entry.LangUrls.Add(x, $"{pathPrefix}{fileName}.{x}.md");
        });
    }

    /// <summary>
    /// Reads a single folder (file) recursively.
    /// </summary>
    /// <param name="containerCollection">The collection of container nodes.</param>
    /// <param name="parents">The parent nodes.</param>
    /// <param name="folderName">The folder name.</param>
    private static void ListFolder(List<DocTreeNode> containerCollection, List<DocTreeNode> parents, string folderName)
    {
        // Any folder whose path ends in "assets" is skipped, and subfolders are visited in ordinal
        // path order. Only markdown files named "<name>.<language>.md" are read.
        var folders = Directory.GetDirectories(folderName).Where(x => !x.EndsWith("assets")).OrderBy(x => x).ToArray();
        var allFiles = Directory.GetFiles(folderName).Where(x => Path.GetFileName(x).EndsWith(".md") && Path.GetFileNameWithoutExtension(x).Contains('.')).ToArray();
        var indexFiles = allFiles.Where(x => Path.GetFileName(x).StartsWith("index.")).ToArray();
        var pageFiles = allFiles.Where(x => !Path.GetFileName(x).StartsWith("index.")).ToArray();

        if (folders.Length == 0 && indexFiles.Length == 0 && pageFiles.Length == 0)
        {
            return;
        }

        // A folder without index files creates no node; its subfolders are lifted into the current
        // collection and its own page files are dropped.
        if (indexFiles.Length == 0)
        {
            foreach (var folder in folders)
            {
                ListFolder(containerCollection, parents, folder);
            }

            return;
        }
        
        var entry = new DocTreeNode();
        entry.FolderName = Path.GetFileName(folderName);
        entry.Name = StripLeadingNumbersAndSpace(entry.FolderName);

        containerCollection.Add(entry);
        // A copy, so sibling folders do not see this folder in their parent chain.
        var parentsInternal = new List<DocTreeNode>(parents);
        parentsInternal.Insert(0, entry);

        PopulateEntryFromIndexFiles(entry, indexFiles, parentsInternal);

        // The id is computed after the name and file name are set, as both feed the hash.
        entry.GenerateId();

        ProcessSubFolders(entry, folders, parentsInternal);
        ProcessContentFiles(entry, pageFiles, folderName, parentsInternal);
    }

    private static string StripLeadingNumbersAndSpace(string name)
    {
        // remove all leading numbers
        while (name.Length > 0 && OnlyNumbersRegex().IsMatch(name.AsSpan(0, 1)))
        {
            name = name[1..];
        }

        // strip space
        if (name.StartsWith(' '))
        {
            name = name[1..];
        }

        return name;
    }

    private static void PopulateEntryFromIndexFiles(DocTreeNode entry, IEnumerable<string> indexFiles, List<DocTreeNode> parents)
    {
        // Drops the "index." prefix (six characters), so "index.en" yields "en".
        var languages = indexFiles.Select(f => Path.GetFileNameWithoutExtension(f)[6..]).ToList();

        if (languages.Count > 0)
        {
            entry.FileName = "index";
        }

        var pathPrefix = GetPathFromParents(parents);
        // Duplicate languages would throw here, but the file system yields one file per name.
        languages.ForEach(lang => entry.LangUrls.Add(lang, pathPrefix + "index." + lang + ".md"));
    }

    private static void ProcessSubFolders(DocTreeNode entry, string[] subFolders, List<DocTreeNode> parents)
    {
        if (subFolders.Length == 0)
        {
            return;
        }

        entry.Children ??= [];
        foreach (var subFolder in subFolders)
        {
            ListFolder(entry.Children, parents, subFolder);
        }
    }

    private static void ProcessContentFiles(DocTreeNode entry, string[] files, string folderName, List<DocTreeNode> parents)
    {
        if (files.Length == 0)
        {
            return;
        }

        var allFiles = BuildFileLanguageMap(files, folderName);

        entry.Children ??= [];
        foreach (var file in allFiles.Keys)
        {
            ListFile(allFiles[file], entry.Children, parents, file);
        }
    }

    private static SortedDictionary<string, List<string>> BuildFileLanguageMap(string[] files, string folderName)
    {
        // Folders whose path contains "Release Notes" are sorted by the release note comparer
        // instead of ordinally.
        var result = folderName.Contains("Release Notes") ? new SortedDictionary<string, List<string>>(new ReleaseNoteComparer()) : new SortedDictionary<string, List<string>>();

        foreach (var file in files)
        {
            var fileNameExt = Path.GetFileNameWithoutExtension(file);
            // The part after the last dot is the lower-cased language; ListFolder passes only
            // names that have one.
            var language = fileNameExt[(fileNameExt.LastIndexOf('.') + 1)..].ToLower();
            fileNameExt = fileNameExt[..fileNameExt.LastIndexOf('.')];
            // Files of one page in several languages are grouped under the shared base name, e.g.
            // "page.en" and "page.DE" give page: [en, de].
            if (result.TryGetValue(fileNameExt, out var value))
            {
                value.Add(language);
            }
            else
            {
                result.Add(fileNameExt, [language]);
            }
        }

        return result;
    }

    /// <summary>
    /// Generates an unique id for a node.
    /// </summary>
    /// <param name="docTreeNode">The node.</param>
    private static void GenerateId(this DocTreeNode docTreeNode)
    {
        // The id depends only on file name, name and folder name, so it stays stable across
        // rebuilds but two nodes with equal values get the same id.
        byte[] hash = SHA1.HashData(Encoding.UTF8.GetBytes($"{docTreeNode.FileName}_{docTreeNode.Name}_{docTreeNode.FolderName}"));
        var sb = new StringBuilder();

        for (var idx = 0; idx < hash.Length; idx++)
        {
            // Each byte becomes two lowercase hex digits, giving a 40 character id.
            sb.Append(hash[idx].ToString("x2"));
        }

        docTreeNode.Id = sb.ToString();
    }
}
