namespace LanriNor.Mobile.Service.Domain.Models.Actions;

/// <summary>
/// Action type enum
/// </summary>
public enum ActionType
{
    /// <summary>
    /// Later members number implicitly, so ExternalService is 12; inserting a member renumbers
    /// every one after it.
    /// </summary>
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

/// <summary>
/// Action state enum
/// </summary>
public enum ActionState
{
    None = -1,
    Done = 0,
    Planned = 1,
    Active = 2
}
