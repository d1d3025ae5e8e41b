/*
 * Pairs a text label with a float value for analysis output.
 */
namespace LanriNor.Mobile.Service.Application.Dtos.LogisticsAnalysis;

public class LabelDataItem
{
    public string Label { get; set; }
    public float Data { get; set; }
}
