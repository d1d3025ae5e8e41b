/*
 * Holds one transaction record: part, from and to account numbers, action type, value, user,
 * optional text, and optional start and end dates.
 */
namespace LanriNor.Mobile.Service.Application.Dtos.LogisticsAnalysis;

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
