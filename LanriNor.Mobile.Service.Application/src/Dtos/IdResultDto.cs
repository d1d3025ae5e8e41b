/*
 * Immutable result with an optional id and message, both null when omitted.
 */
namespace LanriNor.Mobile.Service.Application.Dtos;

public record IdResultDto(int? Id = null, string? Message = null);
