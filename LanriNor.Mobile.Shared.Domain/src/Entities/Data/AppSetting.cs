/*
 * A named setting whose value may be held as text, integer or flag.
 */
namespace LanriNor.Mobile.Shared.Domain.Entities.Data;

public class AppSetting : Entity
{
    public string Setting { get; set; } = null!;

    public string? ValC { get; set; }

    public int? ValL { get; set; }

    public bool ValB { get; set; }
}
