/*
 * Attaches an optional note text to the single ToolLists record reached through NrNavigation.
 */
#nullable enable
namespace LanriNor.Mobile.Shared.Domain.Entities.Data;

public class NoteToolList : Entity
{
    public int Nr { get; set; }

    public string? NoteText { get; set; }

    public virtual ToolLists NrNavigation { get; set; } = null!;
}
