/*
 * Positional record giving a duplo id, with optional place and location ids that default to null
 * when left out.
 */
namespace LanriNor.Mobile.Client.Application.Http.Process;

public record ToolDuploTransferRequest(int DuploId, int? PlaceId = null, int? LocationId = null);
