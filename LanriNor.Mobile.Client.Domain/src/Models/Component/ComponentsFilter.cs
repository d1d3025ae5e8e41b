/*
 * Component search criteria; all four members are nullable and start as null.
 */
namespace LanriNor.Mobile.Client.Domain.Models.Component;

public class ComponentsFilter {
    public string? Text { get; set; }
    public int? Id { get; set; }
    public int? ArticleNumber { get; set; }
    public string? SearchField { get; set; }
}
