/*
 * Plain row model for one transaction: from and to, item and admin numbers, product code,
 * description, amount, user, price and start date, with its Action entity.
 */
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Client.UI.Models.Logistics;

public class TransactionsViewModel {
    public int Nr { get; set; }
    public string From { get; set; } = string.Empty;
    public string To { get; set; } = string.Empty;
    public string Details { get; set; } = string.Empty;
    public string ItemNo { get; set; } = string.Empty;
    public string AdminNo { get; set; } = string.Empty;
    public string ProductCode { get; set; } = string.Empty;
    public string Description { get; set; } = string.Empty;
    public int Amount { get; set; }
    public string UserName { get; set; } = string.Empty;
    public float Price { get; set; }
    /// <summary>
    /// The full namespace keeps this apart from the System.Action delegate.
    /// </summary>
    public LanriNor.Mobile.Shared.Domain.Entities.Data.Action? Entity { get; set; }
    public DateTime? DateStart { get; set; }
}
