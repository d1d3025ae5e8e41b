/*
 * Carries an optional transaction id Tid and an Error string from a transaction call.
 */
namespace LanriNor.Mobile.Client.Application.Dtos;

public record TransactionResultDto(int? Tid, string Error);
