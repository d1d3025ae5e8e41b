/*
 * Declares six named JtNrTypes values, numbered one through six.
 */
namespace LanriNor.Mobile.Shared.Domain.Models;

public enum JtNrTypes
{
    /// <summary>
    /// Numbering starts at 1, so the default value 0 matches no member.
    /// </summary>
    Easy = 1,
    Brutto = 2,
    Netto = 3,
    Full = 4,
    ToolSite = 5,
    StatusJob = 6
}
