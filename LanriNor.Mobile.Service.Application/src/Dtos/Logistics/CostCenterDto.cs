/*
 * A cost center: number, account type number, caption and site number.
 */
namespace LanriNor.Mobile.Service.Application.Dtos.Logistics;

public record CostCenterDto(int Nr, int AccountTypeNr, string? Caption, int SiteNr);
