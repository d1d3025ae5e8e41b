/*
 * The per-user counterpart of AppSetting: a named setting for one user, with a text, integer or
 * flag value.
 */
namespace LanriNor.Mobile.Shared.Domain.Entities.Data;

public class AppUserSetting : Entity
{
    public int AppUserId { get; set; }

    public string Setting { get; set; } = null!;

    public string? ValC { get; set; }

    public int? ValL { get; set; }

    public bool ValB { get; set; }

    public virtual AppUser AppUser { get; set; } = null!;
}
