/*
 * Pairs a sequence of values with a sequence of string labels.
 */
namespace LanriNor.Mobile.Service.Application.Dtos.LogisticsAnalysis;

public record LabelData<T>(IEnumerable<T> Data, IEnumerable<string> Labels);
