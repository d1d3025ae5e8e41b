/*
 * Plain row model for an error booking: item and admin numbers, from and to, type, description and
 * start date, plus its Action entity.
 */
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Client.UI.Models.Logistics;

public class ErrorBookingsViewModel {
    public string ItemNo { get; set; } = string.Empty;
    public string AdminNo { get; set; } = string.Empty;
    public string From { get; set; } = string.Empty;
    public string To { get; set; } = string.Empty;
    public string Type { get; set; } = string.Empty;
    public string Description { get; set; } = string.Empty;
    /// <summary>
    /// Written with the full namespace so it is not read as the System.Action delegate.
    /// </summary>
    public LanriNor.Mobile.Shared.Domain.Entities.Data.Action? Entity { get; set; }
    public DateTime? StartDate { get; set; }
}
