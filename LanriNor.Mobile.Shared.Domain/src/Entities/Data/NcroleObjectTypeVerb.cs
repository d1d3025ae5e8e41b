/*
 * Joins an AppUserRole to an NcobjectTypeVerb, holding both integer keys and both navigation
 * properties for the pair.
 */
#nullable enable
namespace LanriNor.Mobile.Shared.Domain.Entities.Data;

public class NcroleObjectTypeVerb : Entity
{
    public int UserRoleId { get; set; }

    public int NcobjectTypeVerbNr { get; set; }

    public virtual NcobjectTypeVerb NcobjectTypeVerbNrNavigation { get; set; } = null!;

    public virtual AppUserRole UserRole { get; set; } = null!;
}
