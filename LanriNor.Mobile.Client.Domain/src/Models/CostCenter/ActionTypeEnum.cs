/*
 * Lists twelve cost-center action kinds with explicit values 1 to 12, so a default zero matches no
 * member.
 */
namespace LanriNor.Mobile.Client.Domain.Models.CostCenter;

public enum ActionTypeEnum
{
    Issue = 1,

    Return = 2,

    Purchase = 3,

    Receive = 4,

    IncreaseInventory = 5,

    ReduceInventory = 6,

    Cancel = 7,

    Extra = 8,

    Transfer = 9,

    Pass = 10,

    Scrap = 11,

    ExternalService = 12,
}
