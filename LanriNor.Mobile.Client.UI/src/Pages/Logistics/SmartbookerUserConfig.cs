/*
 * Holds per-user SmartBooker defaults: from/to cost center, reason, whether duplicate parts merge,
 * and a scale of 100.
 */
namespace LanriNor.Mobile.Client.UI.Pages.Logistics;

internal class SmartbookerUserConfig
{
    public string DefaultFromCostCenter { get; set; } = string.Empty;
    public string DefaultToCostCenter { get; set; } = string.Empty;
    public string DefaultReason { get; set; } = string.Empty;
    public bool MergeDuplicateParts { get; set; } = true;
    public int Scale { get; set; } = 100;
}
