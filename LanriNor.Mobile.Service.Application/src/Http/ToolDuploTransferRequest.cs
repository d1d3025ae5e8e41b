/*
 * Holds a required duplo id with an optional place id and location id.
 */
namespace LanriNor.Mobile.Service.Application.Http;

public class ToolDuploTransferRequest
{
    public int? PlaceId { get; set; }
    public int? LocationId { get; set; }
    public int DuploId { get; set; }
}
