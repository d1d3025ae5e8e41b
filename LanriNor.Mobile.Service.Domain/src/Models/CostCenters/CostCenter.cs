/*
 * Immutable record that pairs a cost center number with its site number, caption and type.
 */
namespace LanriNor.Mobile.Service.Domain.Models.CostCenters;

public record CostCenter(CostCenterNr Nr, int SiteNr, string Caption, CostCenterTypes Type);
