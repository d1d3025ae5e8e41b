/*
 * Immutable location record with required id, name, address and type, plus optional linked ids.
 */
namespace LanriNor.Mobile.Service.Application.Dtos.Process;

/// <summary>
/// No parameter has a default, so all nine must be supplied; only UpLocationId and AccountNr onward
/// accept null.
/// </summary>
public record LocationDto(int LocationId,
                                    int? UpLocationId,
                                    string Name,
                                    string Address,
                                    int LocationTypeId,
                                    int? AccountNr,
                                    int? ToolCribId,
                                    int? StorageLocationId,
                                    int? ToolCartId);
