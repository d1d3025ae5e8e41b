/*
 * Cost center type values, marked with the Flags attribute.
 */
namespace LanriNor.Mobile.Service.Domain.Models.CostCenters;
[Flags]
public enum CostCenterTypeEnum
{
    Stock = 1,
    Availability = 2,
    Orders = 3,
    Inflow = 4,
    Outflow = 5
}
