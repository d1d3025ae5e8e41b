/*
 * Result of a logistics transaction: a nullable Tid and an error text.
 */
namespace LanriNor.Mobile.Service.Application.Dtos.LogisticsTransaction;

public record TransactionResultDto(int? Tid, string Error);
