/*
 * Enumerates the cost center kinds, with explicit values one through five.
 */
namespace LanriNor.Mobile.Service.Domain.Models.CostCenters;

[Flags]
public enum CostCenterTypes
{
    Stock = 1,
    Availability = 2,
    Orders = 3,
    Inflow = 4,
    Outflow = 5
}
