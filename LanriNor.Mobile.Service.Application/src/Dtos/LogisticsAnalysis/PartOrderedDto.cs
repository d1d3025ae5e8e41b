/*
 * Pairs a part id with its ordered quantity held in Debit.
 */
namespace LanriNor.Mobile.Service.Application.Dtos.LogisticsAnalysis;

public record PartOrderedDto(int Id, int Debit);
