/*
 * Tool assembly search criteria: text and field name, both initially null.
 */
namespace LanriNor.Mobile.Client.Domain.Models.ToolAssembly;

public class ToolAssembliesFilter {
    public string? Text { get; set; }
    public string? SearchField { get; set; }
}
