/*
 * Pairs an AppUserRole with an Ncmachine through UserRoleId and NcmachineNr, with a navigation
 * property for each end.
 */
#nullable enable
namespace LanriNor.Mobile.Shared.Domain.Entities.Data;

public class NcroleMachine : Entity
{
    public int UserRoleId { get; set; }

    public int NcmachineNr { get; set; }

    public virtual Ncmachine NcmachineNrNavigation { get; set; } = null!;

    public virtual AppUserRole UserRole { get; set; } = null!;
}
