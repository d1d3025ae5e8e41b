/*
 * Form model for a supplier in which only Caption is marked Required, so every other field may be
 * left blank.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace LanriNor.Mobile.Client.UI.Pages.Logistics;

public class SupplierModel
{
    public int Nr { get; set; }

    [Required]
    [DisplayName("Name (Searchvalue)")]
    public string Caption { get; set; } = string.Empty;

    /// <summary>
    /// Optional fields start as empty strings rather than null, but their nullable type still lets
    /// a caller or binder assign null.
    /// </summary>
    [DisplayName("Address")]
    public string? Address1 { get; set; } = string.Empty;

    [DisplayName("Tel")]
    public string? Tel { get; set; } = string.Empty;

    [DisplayName("Fax")]
    public string? Fax { get; set; } = string.Empty;

    [DisplayName("E-Mail")]
    public string? Email { get; set; } = string.Empty;

    [DisplayName("Conditions")]
    public string? Text { get; set; } = string.Empty;

    [DisplayName("Remarks")]
    public string? Rem { get; set; } = string.Empty;
}
