/*
 * Lists five cost-center types valued 1 to 5, with the Flags attribute.
 */
using System;

namespace LanriNor.Mobile.Client.Domain.Models.CostCenter;

[Flags]
public enum CostCenterTypeEnum
{
    Stock = 1,

    Availability = 2,

    Orders = 3,

    Inflow = 4,

    Outflow = 5,
}
