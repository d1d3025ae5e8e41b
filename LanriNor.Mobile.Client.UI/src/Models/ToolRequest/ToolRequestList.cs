/*
 * Models for tool requests: each entry has a target, notes and a list of amounts per assembly or
 * component number.
 */
namespace LanriNor.Mobile.Client.UI.Models;

public enum ToolRequestEntryTypes { Assembly, Component }

public class RequestList
{
    public int Amount { get; set; }
    public int Nr { get; set; }
    public ToolRequestEntryTypes Type { get; set; }
}

public class ToolRequestEntry
{
    public Guid Id { get; set; }
    public string? TargetLocation { get; set; }
    public string? Notes { get; set; }
    public List<RequestList> StoredRequests { get; set; } = new();
}

public class ToolRequestList
{
    public List<ToolRequestEntry> Entries { get; set; } = new();
}
