namespace LanriNor.Mobile.Service.Domain.Models;

/// <summary>
/// Wear type of a part: consumable, return or inspect
/// </summary>
public enum WearType
{
    /// <summary>
    /// Numbering starts at 1, so an unset WearType (0) matches no member.
    /// </summary>
    Cosumable = 1,
    Return = 2,
    Inspect = 3
}
