/*
 * Update payload with four optional fields, each defaulting to null when omitted.
 */
namespace LanriNor.Mobile.Client.Application.Http.Cnc;

public record NcFolderUpdateRequest(
	int? NcfolderStatusNr = default, short? RCState = default, string? RCChangeReason = default, string? Rem = default);
