namespace LanriNor.Mobile.Client.Domain.Models.CostCenter;

/// <summary>
///     Indicates the cost center(s)
/// </summary>
[Flags]
public enum CostCenterTypes
{
    /// <summary>
    ///     Cost centers on stock
    /// </summary>
    Stock = 1,

    /// <summary>
    ///     Cost centers on availability
    /// </summary>
    Availability = 2,

    /// <summary>
    ///     Cost centers on orders
    /// </summary>
    Orders = 3,

    /// <summary>
    ///     Cost centers on inflow
    /// </summary>
    Inflow = 4,

    /// <summary>
    ///     Cost centers on outflow
    /// </summary>
    Outflow = 5,
}
