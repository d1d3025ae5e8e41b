/*
 * Mutable record carrying the fields of an action request with no checks on any value; unset ids
 * stay zero and unset optional fields stay null.
 */
namespace LanriNor.Mobile.Service.Application.Http;

public record UnValidatedActionRequest
{
    public int?   Tid { get; set; } = null;
    public int    PartId { get; set; } = 0;
    public int    ActionTypeNr { get; set; } = 0;
    public int    AccountNrFrom { get; set; } = 0;
    public int    AccountNrTo { get; set; } = 0;
    public int    Value { get; set; } = 0;
    /// <summary>
    /// The required modifier makes every object initializer set UserName.
    /// </summary>
    public required string UserName { get; set; }
    public string? Text { get; set; } = null;
    public int?   AddressNr  { get ; set; } = null;
    public int?   CommissionNr  { get ; set; } = null;
    public float? Price { get; set; } = null;
}
