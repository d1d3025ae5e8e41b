/*
 * One part's figures at a site: stock, place, ordered and available.
 */
namespace LanriNor.Mobile.Service.Application.Dtos.LogisticsAnalysis;

public record SitePartSummaryDto(int Stock, string? Place, int Ordered, int Available);
