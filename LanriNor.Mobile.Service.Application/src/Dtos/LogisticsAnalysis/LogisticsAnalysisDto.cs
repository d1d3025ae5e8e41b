/*
 * Logistics analysis query options: date and account ranges, top count, page and wear part.
 */
namespace LanriNor.Mobile.Service.Application.Dtos.LogisticsAnalysis;

public record LogisticsAnalysisDto(
	DateTime? From,
	DateTime? To,
	int? Top,
	bool PriceOrAmount,
	int? Page,
	int? FromAccountNr,
	int? ToAccountNr,
	short? WearPart
);
