#nullable enable
namespace LanriNor.Mobile.Shared.Domain.Entities.Data;

/// <summary>
/// Nr is both the key and the link to the part, so each part has at most one note.
/// </summary>
public class NotePart : Entity
{
    public int Nr { get; set; }

    public string? NoteText { get; set; }

    public virtual Part NrNavigation { get; set; } = null!;
}
