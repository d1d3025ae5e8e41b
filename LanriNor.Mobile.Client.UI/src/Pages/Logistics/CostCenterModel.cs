/*
 * Form model for a cost center, whose DisplayName labels and Required checks are read by
 * DataAnnotations validation and label rendering.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace LanriNor.Mobile.Client.UI.Pages.Logistics;

public class CostCenterModel
{
    /// <summary>
    /// Nr carries no attributes, so validation never checks it.
    /// </summary>
    public int Nr { get; set; }

    [Required]
    [DisplayName("Storage client")]
    public int SiteNr { get; set; }

    [Required]
    [DisplayName("Type")]
    public int AccountTypeNr { get; set; }

    [Required]
    [DisplayName("Name")]
    public string Name { get; set; } = string.Empty;
}
