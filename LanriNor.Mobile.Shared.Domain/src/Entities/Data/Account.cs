/*
 * An account record with integer fields that pair with its type and site references, plus
 * collections of related locations, role-action-account links and actions.
 */
using System;
using System.Collections.Generic;

namespace LanriNor.Mobile.Shared.Domain.Entities.Data;

public class Account : Entity
{
    public int Nr { get; set; }

    public int AccountTypeNr { get; set; }

    public string Caption { get; set; } = null!;

    public int SiteNr { get; set; }

    public virtual AccountType AccountTypeNrNavigation { get; set; } = null!;

    public virtual ICollection<Location> Locations { get; set; } = new List<Location>();

    public virtual ICollection<RoleActionAccount> RoleActionAccountAccountNrFromNavigations { get; set; } = new List<RoleActionAccount>();

    public virtual ICollection<RoleActionAccount> RoleActionAccountAccountNrToNavigations { get; set; } = new List<RoleActionAccount>();

    /// <summary>
    /// The null! initializer only silences the nullable warning, so this reference stays null until
    /// something assigns it.
    /// </summary>
    public virtual Site SiteNrNavigation { get; set; } = null!;
    public virtual ICollection<Action> ActionsTo { get; set; } = new List<Action>();
    public virtual ICollection<Action> ActionsFrom { get; set; } = new List<Action>();
}
