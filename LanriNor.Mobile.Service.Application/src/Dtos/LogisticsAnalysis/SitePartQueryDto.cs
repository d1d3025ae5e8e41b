/*
 * Queries one part; SiteNr may be left out and is then null.
 */
namespace LanriNor.Mobile.Service.Application.Dtos.LogisticsAnalysis;

public record SitePartQueryDto(int PartId, int? SiteNr = null);
