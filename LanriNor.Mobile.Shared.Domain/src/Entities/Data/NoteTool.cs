/*
 * Attaches an optional note text to the single Tool reached through NrNavigation.
 */
#nullable enable
namespace LanriNor.Mobile.Shared.Domain.Entities.Data;

public class NoteTool : Entity
{
    public int Nr { get; set; }

    public string? NoteText { get; set; }

    public virtual Tool NrNavigation { get; set; } = null!;
}
