/*
 * Links one AppUserRole to one NcfolderStati, keeping both integer keys and a navigation property
 * for each side.
 */
#nullable enable
namespace LanriNor.Mobile.Shared.Domain.Entities.Data;

public class NcroleFolderStati : Entity
{
    public int UserRoleId { get; set; }

    public int NcfolderStatusNr { get; set; }

    public virtual NcfolderStati NcfolderStatusNrNavigation { get; set; } = null!;

    public virtual AppUserRole UserRole { get; set; } = null!;
}
