/*
 * Record that carries an error key together with its message text.
 */
namespace LanriNor.Mobile.Service.Domain.Models.Logistics;

public record TransactDomainError(string Key, string Message);
