/*
 * A named selection stored for one user, its value held as text, integer or flag.
 */
namespace LanriNor.Mobile.Shared.Domain.Entities.Data;

public class AppUserSelection : Entity
{
    public int AppUserId { get; set; }

    public string Selection { get; set; } = null!;

    public string? ValC { get; set; }

    public int? ValL { get; set; }

    public bool ValB { get; set; }

    public virtual AppUser AppUser { get; set; } = null!;
}
