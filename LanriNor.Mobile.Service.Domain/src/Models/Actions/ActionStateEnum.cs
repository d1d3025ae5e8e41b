/*
 * Lifecycle states for an action, with None set to -1 so that Done, Planned and Active take 0, 1
 * and 2.
 */
namespace LanriNor.Mobile.Service.Domain.Models.Actions;
public enum ActionStateEnum
{
    None = -1,
    Done,
    Planned,
    Active
}
