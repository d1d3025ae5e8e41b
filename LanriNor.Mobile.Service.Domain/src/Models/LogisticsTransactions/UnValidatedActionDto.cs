/*
 * Record of raw action input before validation, in which the nullable fields may be absent.
 */
namespace LanriNor.Mobile.Service.Domain.Models.LogisticsTransactions;
public record UnValidatedActionDto(int? Tid, int PartId, int ActionTypeNr, int AccountNrFrom, int AccountNrTo, int Value, string UserName, string Text, int? AddressNr, int? CommissionNr, float? Price);
