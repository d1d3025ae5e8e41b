/*
 * Pairs a part id with its available Value, both integers.
 */
namespace LanriNor.Mobile.Service.Application.Dtos.LogisticsAnalysis;

public record PartAvailableDto(int Id, int Value);
