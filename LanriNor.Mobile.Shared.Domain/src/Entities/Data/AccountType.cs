/*
 * An account type: a caption plus the accounts of that type, held in a list that starts empty.
 */
using System.Collections.Generic;

namespace LanriNor.Mobile.Shared.Domain.Entities.Data;

public class AccountType : Entity
{
    public int Nr { get; set; }

    public string Caption { get; set; } = null!;

    public virtual ICollection<Account> Accounts { get; set; } = new List<Account>();
}
