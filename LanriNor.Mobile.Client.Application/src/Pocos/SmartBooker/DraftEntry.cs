/*
 * Defines plain data classes for a booking draft. A DraftEntry carries the time, user, sender,
 * recipient and subject plus article lists. Each Article pairs a Part with amount, available and
 * ordered counts and an optional SitePart, and a Part lists its stock records per site.
 */
using System;
using System.Collections.Generic;

namespace LanriNor.Mobile.Client.Application.Pocos.SmartBooker;

public class DraftEntry
{
    public DateTime DateTime { get; set; }
    public string? User { get; set; }
    public string? From { get; set; }
    public string? To { get; set; }
    public string? Subject { get; set; }
    /// <summary>
    /// The property is set to null! here, but the constructor then assigns empty lists, so all
    /// three lists are non-null after construction unless a caller sets them to null.
    /// </summary>
    public List<Article> Articles { get; set; } = null!;
    /// <summary>
    /// Assembly and tool-list entries are untyped objects, so readers must cast them themselves.
    /// </summary>
    public List<object> AssemblyArticles { get; set; } = null!;
    public List<object> ToolListArticles { get; set; } = null!;

    public DraftEntry()
    {
        Articles = [];
        AssemblyArticles = [];
        ToolListArticles = [];

    }
}

public class Article
{
    public Part? Part { get; set; }
    public int Amount { get; set; }
    public int Available { get; set; }
    public int Ordered { get; set; }
    public SitePart? SitePart { get; set; }
    /// <summary>
    /// These three fields are untyped objects and carry no fixed format.
    /// </summary>
    public object? AssemblyNr { get; set; }
    public object? ToolListIdent { get; set; }
    public object? JobName { get; set; }
}

public class Part
{
    public int Id { get; set; }
    public int Unr { get; set; }
    public object? Uid { get; set; }
    public string? Mid { get; set; }
    public string? Descript { get; set; }
    public int Following { get; set; }
    public int WearPart { get; set; }
    public bool Uactiv { get; set; }
    public DateTime Umdate { get; set; }
    public List<SitePart> SiteParts { get; set; } = [];
}

public class SitePart
{
    public int SiteNr { get; set; }
    public int Stock { get; set; }
    public int Available { get; set; }
    public int OrderMin { get; set; }
    public int OrderMax { get; set; }
    public int OrderQuant { get; set; }
    public string? Place { get; set; }
}
