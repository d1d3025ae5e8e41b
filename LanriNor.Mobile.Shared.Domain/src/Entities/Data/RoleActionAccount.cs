/*
 * Ties an AppUserRole and an ActionType to two Account records, with an optional Caption.
 */
#nullable enable
namespace LanriNor.Mobile.Shared.Domain.Entities.Data;

public class RoleActionAccount : Entity
{
    public int Nr { get; set; }

    public int ActionTypeNr { get; set; }

    public int UserRoleId { get; set; }

    /// <summary>
    /// Both numbers point at the Account type, so each has its own navigation:
    /// AccountNrToNavigation and AccountNrFromNavigation.
    /// </summary>
    public int AccountNrTo { get; set; }

    public int AccountNrFrom { get; set; }

    public string? Caption { get; set; }

    public virtual Account AccountNrFromNavigation { get; set; } = null!;

    public virtual Account AccountNrToNavigation { get; set; } = null!;

    public virtual ActionType ActionTypeNrNavigation { get; set; } = null!;

    public virtual AppUserRole UserRole { get; set; } = null!;
}
