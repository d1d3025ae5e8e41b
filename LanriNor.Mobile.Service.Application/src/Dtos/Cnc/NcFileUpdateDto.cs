/*
 * Immutable record bundling comment, byte content, name, optional short RCState and change reason;
 * equality compares Content by array reference.
 */
namespace LanriNor.Mobile.Service.Application.Dtos.Cnc;

public record NcFileUpdateDto(string Comment, byte[] Content, string Name, short? RCState, string RCChangeReason);
