/*
 * Extends the tool duplo request with an optional HasCurrentDuplo flag.
 */
namespace LanriNor.Mobile.Service.Application.Http;

public class LocationPlaceDuploRequest : ToolDuploRequest
{
    public bool? HasCurrentDuplo { get; set; }
}
