/*
 * An action type with a caption, an integer colour value and the role-action-account links that
 * use it, starting as an empty list.
 */
using System.Collections.Generic;

namespace LanriNor.Mobile.Shared.Domain.Entities.Data;

public class ActionType : Entity
{
    public int Nr { get; set; }

    public string Caption { get; set; } = null!;

    public int Color { get; set; }

    public virtual ICollection<RoleActionAccount> RoleActionAccounts { get; set; } = new List<RoleActionAccount>();
}
