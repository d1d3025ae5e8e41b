/*
 * Positional record describing a location; the parent location, account number and crib, storage
 * or cart ids are nullable.
 */
namespace LanriNor.Mobile.Client.Application.Http.Process;

public record LocationRequest(
    int LocationId,
    int? UpLocationId,
    string Name,
    string Address,
    int LocationTypeId,
    int? AccountNr,
    int? ToolCribId,
    int? StorageLocationId,
    int? ToolCartId);
