/*
 * Record holding an optional RCState, job id array and file name; value equality compares JobIds
 * by reference.
 */
namespace LanriNor.Mobile.Service.Application.Dtos.Cnc;

public record NcFolderDto(short? RCState, int[] JobIds, string FileName);
