/*
 * Immutable pair of nullable start and end times; both must be passed.
 */
namespace LanriNor.Mobile.Service.Application.Dtos.Logistics;

public record ActionsDto(DateTime? DateStart, DateTime? DateEnd);
