/*
 * Adds an optional flag about a current duplo to the tool request filters.
 */
namespace LanriNor.Mobile.Client.Application.Http.Process;

public class LocationPlaceDuploRequest : ToolDuploRequest
{
    public bool? HasCurrentDuplo { get; set; }
}
