/*
 * Holds a location's id, type and name, with an optional parent location, address and account
 * number, and optional tool crib, storage location and tool cart ids.
 */
namespace LanriNor.Mobile.Service.Application.Http;

public class LocationRequest
{
    public int LocationId { get; set; }
    public int? UpLocationId { get; set; }
    public string? Name { get; set; }
    public string? Address { get; set; }
    public int LocationTypeId { get; set; }
    public int? AccountNr { get; set; }
    public int? ToolCribId { get; set; }
    public int? StorageLocationId { get; set; }
    public int? ToolCartId { get; set; }
}
