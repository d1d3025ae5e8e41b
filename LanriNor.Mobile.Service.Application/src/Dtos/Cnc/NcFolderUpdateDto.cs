/*
 * Record holding an optional folder status number and RCState, plus change reason and Rem text,
 * both nullable independently.
 */
namespace LanriNor.Mobile.Service.Application.Dtos.Cnc;

public record NcFolderUpdateDto(int? NcfolderStatusNr, short? RCState, string RCChangeReason, string Rem);
