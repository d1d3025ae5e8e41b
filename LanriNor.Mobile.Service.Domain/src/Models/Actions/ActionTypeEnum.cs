/*
 * Kinds of stock action, numbered from 1 so that 0 matches no member.
 */
namespace LanriNor.Mobile.Service.Domain.Models.Actions;
public enum ActionTypeEnum
{
    Issue = 1,
    Return,
    Purchase,
    Receive,
    IncreaseInventory,
    ReduceInventory,
    Cancel,
    Extra,
    Transfer,
    Pass,
    Scrap,
    ExternalService
}
