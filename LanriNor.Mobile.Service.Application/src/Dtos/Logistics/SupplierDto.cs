/*
 * Supplier data: number, caption, address, Tel, Fax, Email, Text and Rem.
 */
namespace LanriNor.Mobile.Service.Application.Dtos.Logistics;

public record SupplierDto(int Nr, string? Caption, string? Address, string? Tel, string? Fax, string? Email, string? Text, string? Rem);
