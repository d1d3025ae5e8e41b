/*
 * Eight plain data classes, each pairing a Sum with a label or, in ConsumptionForAllCostCenters, a
 * date. They hold no logic.
 */
using System;

namespace LanriNor.Mobile.Client.UI.Pages.Logistics;

public class ConsumptionForAllCostCenters
{
    public float Sum { get; set; }
    public DateTime Date { get; set; }
}

public class TopBookings
{
    public float Sum { get; set; }
    /// <summary>
    /// Starts as an empty string rather than null, as every string label in these classes does.
    /// </summary>
    public string PartName { get; set; } = string.Empty;
}

public class TopTools
{
    public float Sum { get; set; }
    public string PartName { get; set; } = string.Empty;

}

public class ConsumptionPerCostCenter
{
    /// <summary>
    /// This Sum is an int, as in ConsumptionPerUser and SitePartMinStock, while the other classes
    /// use float, so it cannot hold fractional totals.
    /// </summary>
    public int Sum { get; set; }
    public string CostCenter { get; set; } = string.Empty;

}

public class ConsumptionPerUser
{
    public int Sum { get; set; }
    public string Username { get; set; } = string.Empty;
}

public class TopSuppliers
{
    public float Sum { get; set; }
    public string Name { get; set; } = string.Empty;
}

public class TopComponentsPerTooltype
{
    public float Sum { get; set; }
    public string Name { get; set; } = string.Empty;
}

public class SitePartMinStock
{
    public int Sum { get; set; }
    public string Name { get; set; } = string.Empty;
}
