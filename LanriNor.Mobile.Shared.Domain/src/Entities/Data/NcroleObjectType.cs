/*
 * Joins an AppUserRole to an NcobjectType, and the two integer keys sit beside the two matching
 * navigation properties.
 */
#nullable enable
namespace LanriNor.Mobile.Shared.Domain.Entities.Data;

public class NcroleObjectType : Entity
{
    public int UserRoleId { get; set; }

    public int NcobjectTypeNr { get; set; }

    public virtual NcobjectType NcobjectTypeNrNavigation { get; set; } = null!;

    public virtual AppUserRole UserRole { get; set; } = null!;
}
