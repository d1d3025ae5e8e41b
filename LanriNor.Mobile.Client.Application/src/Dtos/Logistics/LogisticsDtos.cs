/*
 * Records and classes carrying logistics data between client and API: labelled series data,
 * per-part available and ordered counts, a site's stock summary, a transaction item and an action
 * request not yet validated.
 */
namespace LanriNor.Mobile.Client.Application.Dtos.Logistics;

public record LabelData<T>(IEnumerable<T> Data, IEnumerable<string> Labels);

public record PartAvailableDto(int Id, int Value);

public record PartOrderedDto(int Id, int Debit);

public record SitePartSummaryDto(int Stock, string? Place, int Ordered, int Available);

public class TransactionItem
{
    public int PartId { get; set; }
    public int? PartUNr { get; set; }
    public int AccountNrFrom { get; set; }
    public int AccountNrTo { get; set; }
    public int ActionTypeNr { get; set; }
    public float Value { get; set; }
    public string? Text { get; set; }
    public string UserName { get; set; }
    public DateTime? DateStart { get; set; }
    public DateTime? DateEnd { get; set; }
    public string? Mid { get; set; }
}

/// <summary>
/// UserName is required, so an object initializer must set it; every other member defaults to 0 or
/// null, and Value is an integer here.
/// </summary>
public record UnValidatedActionRequest
{
    public int? Tid { get; set; } = null;
    public int PartId { get; set; } = 0;
    public int ActionTypeNr { get; set; } = 0;
    public int AccountNrFrom { get; set; } = 0;
    public int AccountNrTo { get; set; } = 0;
    public int Value { get; set; } = 0;
    public required string UserName { get; set; }
    public string? Text { get; set; } = null;
    public int? AddressNr { get; set; } = null;
    public int? CommissionNr { get; set; } = null;
    public float? Price { get; set; } = null;
}
