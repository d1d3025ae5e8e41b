namespace LanriNor.Mobile.Client.Domain.Models.CostCenter;

/// <summary>
///     Represents the Action types for FIFO booking.
/// </summary>
public enum CostCenterActionType
{
    /// <summary>
    ///     Operation Issue the stock value
    /// </summary>
    Issue = 1,

    /// <summary>
    ///     Operation Return the stock value
    /// </summary>
    Return,

    /// <summary>
    ///     Operation Purchase the stock value
    /// </summary>
    Purchase,

    /// <summary>
    ///     Operation Receive the stock value
    /// </summary>
    Receive,

    /// <summary>
    ///     Increase Inventory on stock value
    /// </summary>
    IncreaseInventory,

    /// <summary>
    ///     Reduce Inventory on stock value.
    /// </summary>
    ReduceInventory,

    /// <summary>
    ///     Operation Cancel the stock value
    /// </summary>
    Cancel,

    /// <summary>
    ///     Operation Extra the stock value
    /// </summary>
    Extra,

    /// <summary>
    ///     Operation Transfer the stock value
    /// </summary>
    Transfer,

    /// <summary>
    ///     Operation Pass the stock value
    /// </summary>
    Pass,

    /// <summary>
    ///     Operation Scrap the stock value
    /// </summary>
    Scrap,

    /// <summary>
    ///     Operation Externalservice the stock value
    /// </summary>
    ExternalService,
}
