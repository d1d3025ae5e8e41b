/*
 * Answers whether a user may access a CNC machine, folder or file, or perform a set of actions on
 * a file. Each check returns ErrorOr of bool, so a lookup failure comes back as an error while a
 * refusal is a plain false.
 */
using ErrorOr;
using LanriNor.Mobile.Service.Application.Dtos.Cnc;

namespace LanriNor.Mobile.Service.Application.Services;

public interface ICncPermissionService
{
    Task<ErrorOr<bool>> CanAccessNCMachineAsync(
        int userId,
        int machineNr,
		CancellationToken cancellationToken = default);

    Task<ErrorOr<bool>> CanAccessNCFolderAsync(
        int userId,
        int nr,
        CancellationToken cancellationToken = default);

    Task<ErrorOr<bool>> CanAccessNCFileAsync(
        int userId,
        int fileNr,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Overload that finds the file by name instead of by number.
    /// </summary>
    Task<ErrorOr<bool>> CanAccessNCFileAsync(
        int userId,
        string fileName,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// All of the given actions are checked in one call against a single file number.
    /// </summary>
    Task<ErrorOr<bool>> CanDoNCFileAsync(
        int userId,
        int fileNr,
        IEnumerable<NCObjectAction> actions,
        CancellationToken cancellationToken = default);
}
