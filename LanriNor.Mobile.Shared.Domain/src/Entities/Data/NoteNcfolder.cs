/*
 * Attaches an optional note text to the single Ncfolder reached through NrNavigation.
 */
#nullable enable
namespace LanriNor.Mobile.Shared.Domain.Entities.Data;

public class NoteNcfolder : Entity
{
    public int Nr { get; set; }

    public string? NoteText { get; set; }

    public virtual Ncfolder NrNavigation { get; set; } = null!;
}
