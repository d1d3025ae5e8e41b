/*
 * Reads and updates NC folders and their files in the WTData database, and keeps each file's
 * content on disk under the directory configured for the folder's machine and the file's object
 * type. Folder listing builds a filtered query and hands it to OData. The update, delete and
 * upload paths load tracked entities, change them in memory, and rely on later SaveChangesAsync
 * calls on the shared context, so helper methods that only Add or Update must run before the
 * caller saves. Upload moves an existing same-named file aside to a numbered revision name before
 * writing the new bytes and inserting its rows. The two Run methods start nothing themselves: they
 * return the program, its directory and a filled-in argument string.
 */
using ErrorOr;

using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.OData.Query;

using LanriNor.Mobile.Service.Application.Dtos.Cnc;
using LanriNor.Mobile.Service.Application.Dtos.OData;
using LanriNor.Mobile.Service.Application.Repositories;
using LanriNor.Mobile.Service.Infrastructure.Extensions;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Infrastructure.Persistence.Repositories
{
    /// <summary>
    /// Every member works through the single injected WTDataDbContext, so entities loaded by one
    /// helper are the same tracked instances that later helpers modify and the caller saves.
    /// </summary>
    internal class CncRepository(
        ILogger<CncRepository> logger,
        WTDataDbContext wtDataContext,
        IHttpContextAccessor httpContextAccessor)
        : InfrastructureBase(logger), ICncRepository
    {
        private readonly WTDataDbContext _wtDataContext = wtDataContext;
        private readonly IHttpContextAccessor _httpContextAccessor = httpContextAccessor;
        /// <summary>
        /// Shared message for the three places that report a missing folder, whether as NotFound or
        /// as Failure.
        /// </summary>
        private const string NCFolder_Not_Found = "NCFolder not found";

        /// <summary>
        /// Each filter is appended as an expression, so the whole chain is translated to one SQL
        /// query that the OData options then filter, sort and page further; a null or empty filter
        /// field adds no condition.
        /// </summary>
        public ODataResult GetNCFolders(ODataQueryOptions<Ncfolder> options, NcFolderDto request, int userId)
        {
            // Listing is read-only, so change tracking is switched off for the returned folders.
            IQueryable<Ncfolder> query = _wtDataContext.Ncfolders.AsNoTracking();

            // Callers for whom IsAdmin returns false only see folders whose machine is linked
            // through NcroleMachines to a role that userId belongs to via AppUserRoleLinks.
            if (!_httpContextAccessor.HttpContext.IsAdmin())
                query = query.Where(x => _wtDataContext.NcroleMachines.Any(r => r.NcmachineNr == x.NcmachineNr && r.UserRole.AppUserRoleLinks.Any(l => l.AppUserId == userId)));

            // Compares against the most recent Rcncfolder row by ChangeDate; a folder with no such
            // rows yields no state and so never matches a requested RCState.
            if (request.RCState.HasValue)
                query = query.Where(x => x.Rcncfolders.OrderByDescending(r => r.ChangeDate).Select(r => r.ChangeToState).FirstOrDefault() == request.RCState);

            // An empty JobIds array is treated like null and adds no job filter.
            if (request.JobIds is { Length: > 0 })
                query = query.Where(x => x.Jobs.Any(j => request.JobIds.Contains(j.Id)));

            // Keeps folders that hold at least one file whose name contains the text;
            // whitespace-only text is ignored.
            if (!string.IsNullOrWhiteSpace(request.FileName))
                query = query.Where(x => x.NcfoldersObjectsFiles.Any(f => f.NcobjectsFilesNrNavigation.FileName.Contains(request.FileName)));

            return options.Query(query);
        }

        /// <summary>
        /// Changes only the fields the payload carries, optionally appends an Rcncfolder row, and
        /// writes everything in a single SaveChangesAsync at the end.
        /// </summary>
        public async Task<ErrorOr<Success>> UpdateNCFolderAsync(
        int nr,
        NcFolderUpdateDto payload,
        CancellationToken cancellationToken = default)
        {
            Ncfolder? folder =
                await _wtDataContext.Ncfolders.FirstOrDefaultAsync(x => x.Nr == nr, cancellationToken);

            // Nothing is changed or saved when the folder number does not exist.
            if (folder is null)
                return Error.NotFound("General.NotFound", NCFolder_Not_Found);

            if (payload.NcfolderStatusNr.HasValue)
                folder.NcfolderStatusNr = payload.NcfolderStatusNr.Value;

            // Only null leaves Rem untouched; an empty string overwrites it.
            if (payload.Rem is not null)
                folder.Rem = payload.Rem;

            if (payload.RCState.HasValue)
            {
                short RCState = payload.RCState.Value;
                // The previous row is the newest by ChangeDate; its revision and target state seed
                // the new row.
                Rcncfolder? lastRc =
                    await _wtDataContext.Rcncfolders
                        .Where(x => x.NcfoldersNr == nr)
                        .OrderByDescending(x => x.ChangeDate)
                        .FirstOrDefaultAsync(cancellationToken);

                (short revision, short fromState) = lastRc is null
                    ? ((short)1, (short)1)
                    : ((short)(lastRc.Revision ?? 1), (short)(lastRc.ChangeToState ?? 1));

                // Worked numbers: with no earlier row the defaults (1, 1) give revision 2 from
                // state 1; with a last row at revision 3 and ChangeToState 2, the new row gets
                // revision 4 from state 2.
                revision++;

                Rcncfolder rc = new()
                {
                    NcfoldersNr = nr,
                    ChangeDate = DateTime.Now,
                    Revision = revision,
                    ChangeFromState = fromState,
                    ChangeToState = RCState,
                    ChangeReason = payload.RCChangeReason ?? string.Empty
                };
                // Only staged here; it is written by the same SaveChangesAsync as the folder
                // changes below.
                _ = _wtDataContext.Rcncfolders.Add(rc);
            }

            folder.DateModified = DateTime.Now;
            // The modifying user is taken from the current request's identity, whereas
            // UpdateNCFileAsync receives the user name as a parameter.
            folder.UserIdmodified = _httpContextAccessor.HttpContext!.User.Identity!.Name!;
            _ = await _wtDataContext.SaveChangesAsync(cancellationToken);

            return Result.Success;
        }

        /// <summary>
        /// Finds the folder-file link for the file number (the first one if the file is linked more
        /// than once), updates the file row, optionally records a state change and rewrites the
        /// content on disk, then saves once.
        /// </summary>
        public async Task<ErrorOr<Success>> UpdateNCFileAsync(
            string userName,
            int nr,
            NcFileUpdateDto payload,
            CancellationToken cancellationToken = default)
        {
            NcfoldersObjectsFile? ncfolderFileObject =
                await _wtDataContext.NcfoldersObjectsFiles
                    .Include(x => x.NcfolderNrNavigation)
                    .Include(x => x.NcobjectsFilesNrNavigation)
                    .Where(x => x.NcobjectsFilesNr == nr)
                    .FirstOrDefaultAsync(cancellationToken);

            // Returns before any change when no folder links to this file number.
            if (ncfolderFileObject is null)
                return Error.NotFound("General.NotFound", "NCFile not found");

            NcobjectsFile file = ncfolderFileObject.NcobjectsFilesNrNavigation;

            file.DateModified = DateTime.Now;
            file.UserIdmodified = userName;
            // A null comment keeps the stored comment.
            file.Comment = payload.Comment ?? file.Comment;

            // Marks every column of the file row as modified so the whole row is written on save.
            _wtDataContext.Entry(file).State = EntityState.Modified;

            if (payload.RCState.HasValue)
            {
                // Runs before the content write so that a backup of the old file on disk, if one
                // is made, copies the previous bytes rather than the new ones.
                await ApplyRcStateChangeAsync(ncfolderFileObject, file, nr, userName, payload, cancellationToken);
            }

            if (payload.Content is not null)
            {
                ErrorOr<Success> writeResult =
                    await WriteNcFileContentAsync(ncfolderFileObject, file, payload.Content, cancellationToken);
                // Returning here skips SaveChangesAsync, so the staged database changes are not
                // written; a backup copy already made on disk stays.
                if (writeResult.IsError)
                    return writeResult.Errors;
            }

            // Writes the file row, any staged RcncobjectsFile row and any revision change in one
            // call.
            _ = await _wtDataContext.SaveChangesAsync(cancellationToken);

            return Result.Success;
        }

        /// <summary>
        /// Writes the new bytes over the file at machine path plus RelDir plus FileName, creating
        /// the directories first; the only error is a missing machine path.
        /// </summary>
        private async Task<ErrorOr<Success>> WriteNcFileContentAsync(
            NcfoldersObjectsFile ncfolderFileObject,
            NcobjectsFile file,
            byte[] content,
            CancellationToken cancellationToken)
        {
            NcmachinePath? ncMachinePath =
                await GetMachinePathForFileAsync(ncfolderFileObject.NcfolderNr, file.NcobjectTypeNr, cancellationToken);

            if (ncMachinePath is null)
                return Error.NotFound("General.NotFound", "NCMachinePath is not found for the file");

            EnsureDirectoryExist(ncMachinePath.FilePath);

            string targetDir = ResolveTargetDir(ncMachinePath.FilePath, file.RelDir);
            EnsureDirectoryExist(targetDir);
            // WriteAllBytesAsync replaces an existing file of the same name.
            await File.WriteAllBytesAsync(Path.Combine(targetDir, file.FileName), content, cancellationToken);

            return Result.Success;
        }

        /// <summary>
        /// Resolves the configured directory for a folder's machine and a file's object type using
        /// two queries.
        /// </summary>
        private async Task<NcmachinePath?> GetMachinePathForFileAsync(
            int? ncFolderNr,
            int ncobjectTypeNr,
            CancellationToken cancellationToken)
        {
            // When no folder matches (including a null folder number), FirstOrDefaultAsync yields
            // 0, and the path lookup then searches for machine number 0.
            int ncmachineNr = await _wtDataContext.Ncfolders
                .AsNoTracking()
                .Where(x => x.Nr == ncFolderNr)
                .Select(x => x.NcmachineNr)
                .FirstOrDefaultAsync(cancellationToken);

            return await _wtDataContext.NcmachinePaths
                .FirstOrDefaultAsync(
                    x => x.NcmachineNr == ncmachineNr && x.NcobjectTypeNr == ncobjectTypeNr,
                    cancellationToken);
        }

        /// <summary>
        /// Records a state change for one file. The previous entry is the newest RcncobjectsFile by
        /// Id; when there is none, revision and state both default to 1.
        /// </summary>
        private async Task ApplyRcStateChangeAsync(
            NcfoldersObjectsFile ncfolderFileObject,
            NcobjectsFile file,
            int nr,
            string userName,
            NcFileUpdateDto payload,
            CancellationToken cancellationToken)
        {
            short RCState = payload.RCState!.Value;

            RcncobjectsFile? lastRc = await _wtDataContext.RcncobjectsFiles
                .Where(x => x.NcobjectsFilesNr == nr)
                .OrderByDescending(x => x.Id)
                .FirstOrDefaultAsync(cancellationToken);

            short lastRevision = lastRc?.Revision ?? 1;
            short lastState = lastRc?.ChangeToState ?? 1;

            // Only a move out of state 1 into any other state takes the backup-and-bump path;
            // every other move, including 2 to 1, adds a plain record.
            bool isRelevantStateChange = lastState == 1 && RCState != 1;

            if (isRelevantStateChange)
            {
                // Example: last revision 2 in state 1, requested state 3, so the current file is
                // copied to its -002 backup, the new record has revision 3 from 1 to 3, and the
                // file's Revision becomes 3.
                await ApplyComplexRcTransitionAsync(
                    new ComplexRcTransitionContext(
                        ncfolderFileObject,
                        file,
                        nr,
                        userName,
                        payload.RCChangeReason,
                        lastRevision,
                        lastState,
                        RCState),
                    cancellationToken);
            }
            else
            {
                // Example: last record revision 3 in state 3, requested 1, so a record with
                // revision 3 from 3 to 1 is added and the file's Revision is left unchanged.
                AddRcTransitionRecord(nr, userName, payload.RCChangeReason, lastRevision, lastState, RCState);
            }
        }

        /// <summary>
        /// Stages one RcncobjectsFile row without saving; UpdateNCFileAsync's SaveChangesAsync
        /// writes it.
        /// </summary>
        private void AddRcTransitionRecord(
            int nr,
            string userName,
            string? changeReason,
            short revision,
            short fromState,
            short toState)
        {
            RcncobjectsFile rc = new()
            {
                NcobjectsFilesNr = nr,
                ChangeDate = DateTime.Now,
                Revision = revision,
                ChangeFromState = fromState,
                ChangeToState = toState,
                ChangeReason = changeReason ?? string.Empty,
                LanriNorUser = userName
            };

            _ = _wtDataContext.RcncobjectsFiles.Add(rc);
        }

        private async Task ApplyComplexRcTransitionAsync(
            ComplexRcTransitionContext context,
            CancellationToken cancellationToken)
        {
            // Revisions of 0 or below are raised to 1, so the first backup is numbered at least
            // 001.
            int currentVersion = Math.Max((int)context.LastRevision, 1);

            // Without a file name there is nothing to copy, but the revision is still bumped
            // below.
            if (!string.IsNullOrEmpty(context.File.FileName))
            {
                await BackupCurrentFileVersionAsync(
                    context.NcFolderFileObject,
                    context.File,
                    currentVersion,
                    cancellationToken);
            }

            // Example: currentVersion 1 gives newRevision 2.
            short newRevision = (short)(currentVersion + 1);
            AddRcTransitionRecord(context.Nr, context.UserName, context.ChangeReason, newRevision, context.LastState, context.NewState);

            // The file entity is tracked, so this value is saved with the rest of the update.
            context.File.Revision = newRevision;
        }

        /// <summary>
        /// Copies the file on disk to a name carrying the current version, in the same directory;
        /// it returns without error when no machine path is configured or the source file does not
        /// exist.
        /// </summary>
        private async Task BackupCurrentFileVersionAsync(
            NcfoldersObjectsFile ncfolderFileObject,
            NcobjectsFile file,
            int currentVersion,
            CancellationToken cancellationToken)
        {
            NcmachinePath? ncMachinePath = await GetMachinePathForFileAsync(ncfolderFileObject.NcfolderNr, file.NcobjectTypeNr, cancellationToken);

            if (ncMachinePath is null)
                return;

            string sourceDir = ResolveTargetDir(ncMachinePath.FilePath, file.RelDir);
            string sourceFilePath = Path.Combine(sourceDir, file.FileName);

            if (!File.Exists(sourceFilePath))
                return;

            string fileNameWithoutExt = Path.GetFileNameWithoutExtension(file.FileName);
            string fileExtension = Path.GetExtension(file.FileName);
            // D3 pads to at least three digits: "part.nc" at version 2 becomes "part-002.nc", and
            // version 1234 gives "part-1234.nc".
            string backupFileName = $"{fileNameWithoutExt}-{currentVersion:D3}{fileExtension}";
            string backupFilePath = Path.Combine(sourceDir, backupFileName);

            // An existing backup with the same version number is replaced.
            File.Copy(sourceFilePath, backupFilePath, overwrite: true);
        }

        /// <summary>
        /// Path.Combine also returns baseDir when relDir is empty, so null and empty give the same
        /// result.
        /// </summary>
        private static string ResolveTargetDir(string baseDir, string? relDir) =>
            relDir is null ? baseDir : Path.Combine(baseDir, relDir);

#pragma warning disable CA1812
        /// <summary>
        /// Carries the values of one backup-and-bump transition into ApplyComplexRcTransitionAsync
        /// as a single argument.
        /// </summary>
        private sealed record ComplexRcTransitionContext(
            NcfoldersObjectsFile NcFolderFileObject,
            NcobjectsFile File,
            int Nr,
            string UserName,
            string? ChangeReason,
            short LastRevision,
            short LastState,
            short NewState);
#pragma warning restore CA1812

        /// <summary>
        /// Returns the file bytes, a type string and the stored file name. Each lookup step must
        /// succeed in order (link row, non-empty name, machine path, file on disk), and each
        /// failure returns NotFound with its own message.
        /// </summary>
        public async Task<ErrorOr<(byte[] Content, string MediaType, string FileName)>> GetNCFileContentAsync(
        int nr,
        CancellationToken cancellationToken = default)
        {
            NcfoldersObjectsFile? ncfolderObjectFile =
                await _wtDataContext.NcfoldersObjectsFiles
                    .Include(x => x.NcfolderNrNavigation)
                    .Include(x => x.NcobjectsFilesNrNavigation)
                    .ThenInclude(x => x.NcobjectTypeNrNavigation)
                    .Where(x => x.NcobjectsFilesNr == nr)
                    .FirstOrDefaultAsync(cancellationToken);

            if (ncfolderObjectFile is null)
                return Error.NotFound("General.NotFound", "NcfolderObjectFile not found");

            // Checked before any path is built, so Path.Combine never receives an empty file name
            // from this row.
            if (string.IsNullOrEmpty(ncfolderObjectFile.NcobjectsFilesNrNavigation.FileName))
                return Error.NotFound("General.NotFound", "FileName is missing in NcObjectFile.FileName");

            NcobjectsFile file = ncfolderObjectFile.NcobjectsFilesNrNavigation;

            NcmachinePath? ncMachinePath =
                await _wtDataContext.NcmachinePaths
                    .FirstOrDefaultAsync(x => x.NcmachineNr == ncfolderObjectFile.NcfolderNrNavigation.NcmachineNr && x.NcobjectTypeNr == file.NcobjectTypeNr, cancellationToken);

            if (ncMachinePath is null)
                return Error.NotFound("General.NotFound", "NcmachinePath not found");

            // The type string is the object type's FileExtension value as stored, or "txt" when
            // that is null or empty; it is not derived from the file's own name.
            string fileType = string.IsNullOrEmpty(file.NcobjectTypeNrNavigation.FileExtension)
                ? "txt"
                : file.NcobjectTypeNrNavigation.FileExtension;

            // A null RelDir becomes an empty segment, which Path.Combine skips.
            string fileName = Path.Combine(ncMachinePath.FilePath, file.RelDir ?? "", file.FileName);

            // The message carries the full resolved path.
            if (!File.Exists(fileName))
                return Error.NotFound("General.NotFound", "File not found: " + fileName);

            // FileShare.Read lets other readers open the file while it is copied into memory.
            await using FileStream fileStream = new(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
            using MemoryStream ms = new();
            await fileStream.CopyToAsync(ms, cancellationToken);

            return (ms.ToArray(), fileType, file.FileName);
        }

        /// <summary>
        /// Follows the same lookup chain as GetNCFileContentAsync but returns the full path of the
        /// existing file instead of reading it.
        /// </summary>
        public async Task<ErrorOr<string>> GetNCFileFileNameAsync(
            int nr,
            CancellationToken cancellationToken = default)
        {
            NcfoldersObjectsFile? ncfolderObjectFile =
                await _wtDataContext.NcfoldersObjectsFiles
                    .Include(x => x.NcfolderNrNavigation)
                    .Include(x => x.NcobjectsFilesNrNavigation)
                    .ThenInclude(x => x.NcobjectTypeNrNavigation)
                    .Where(x => x.NcobjectsFilesNr == nr)
                    .FirstOrDefaultAsync(cancellationToken);

            if (ncfolderObjectFile is null)
                return Error.NotFound("General.NotFound", "NcfolderObjectFile not found");

            if (string.IsNullOrEmpty(ncfolderObjectFile.NcobjectsFilesNrNavigation.FileName))
                return Error.NotFound("General.NotFound", "FileName is missing in NcObjectFile.FileName");

            NcobjectsFile file = ncfolderObjectFile.NcobjectsFilesNrNavigation;

            NcmachinePath? ncMachinePath =
                await _wtDataContext.NcmachinePaths
                    .FirstOrDefaultAsync(x => x.NcmachineNr == ncfolderObjectFile.NcfolderNrNavigation.NcmachineNr && x.NcobjectTypeNr == file.NcobjectTypeNr, cancellationToken);

            if (ncMachinePath is null)
                return Error.NotFound("General.NotFound", "NcmachinePath not found");

            string fileName = Path.Combine(ncMachinePath.FilePath, file.RelDir ?? "", file.FileName);

            if (!File.Exists(fileName))
                return Error.NotFound("General.NotFound", "File not found: " + fileName);

            return fileName;
        }

        /// <summary>
        /// Removes the folder link and then the file row, each in its own error-handled step with
        /// its own SaveChangesAsync.
        /// </summary>
        public async Task<ErrorOr<Deleted>> DeleteNCFileAsync(int nr, CancellationToken cancellationToken = default)
        {
            NcfoldersObjectsFile? ncfolderObjectFile =
                await _wtDataContext.NcfoldersObjectsFiles
                    .Include(x => x.NcobjectsFilesNrNavigation)
                    .Where(x => x.NcobjectsFilesNr == nr)
                    .FirstOrDefaultAsync(cancellationToken);

            if (ncfolderObjectFile is null)
                return Error.NotFound("NcfolderObjectFile not found");

            // Delete NcfoldersObjectsFile first (child), then NcobjectsFile (parent).
            ErrorOr<Success> deleteChildResult = await ErrorHandlerContextAsync<Success>(async () =>
            {
                _ = _wtDataContext.Remove(ncfolderObjectFile);
                _ = await _wtDataContext.SaveChangesAsync(cancellationToken);

                return Result.Success;
            });

            // When the first step returns an error, the file row is left in place.
            if (deleteChildResult.IsError)
                return deleteChildResult.Errors;

            // Each step saves on its own, so when this second step returns an error the link row
            // is already gone.
            return await ErrorHandlerContextAsync<Deleted>(async () =>
            {
                _ = _wtDataContext.Remove(ncfolderObjectFile.NcobjectsFilesNrNavigation);
                _ = await _wtDataContext.SaveChangesAsync(cancellationToken);

                return Result.Deleted;
            });
        }

        /// <summary>
        /// Runs the whole upload through TransactionContextAsync on this context, which spans the
        /// several SaveChangesAsync calls; file moves and writes on disk happen outside any
        /// database transaction.
        /// </summary>
        public async Task<ErrorOr<Created>> UploadNCFileAsync(string userName, int ncFolderNr, string fileName, byte[] fileContent, CancellationToken cancellationToken = default)
        {
            return await TransactionContextAsync(_wtDataContext, async () =>
            {
                return await ExecuteUploadNCFileAsync(userName, ncFolderNr, fileName, fileContent, cancellationToken);
            }, cancellationToken);
        }

        /// <summary>
        /// Order matters: validate the name and type, pick the machine directory for the extension,
        /// move an existing same-named file to a revision name, write the new bytes, compute the
        /// new revision from the updated in-memory list, then insert the rows.
        /// </summary>
        private async Task<ErrorOr<Created>> ExecuteUploadNCFileAsync(string userName, int ncFolderNr, string fileName, byte[] fileContent, CancellationToken cancellationToken)
        {
            Ncfolder? ncFolder = await LoadNcFolderForUploadAsync(ncFolderNr, cancellationToken);
            if (ncFolder is null)
                return Error.NotFound("General.NotFound", NCFolder_Not_Found);

            List<NcfoldersObjectsFile> ncFiles = await LoadNcFolderFilesAsync(ncFolderNr, cancellationToken);
            List<NcobjectType> ncObjectTypes = await _wtDataContext.NcobjectTypes.ToListAsync(cancellationToken);

            // Both extension strings drop the dot and are lowercased, so "Part.NC" gives "nc".
            string uploadFileExtension = Path.GetExtension(fileName).TrimStart('.').ToLower();
            ErrorOr<Success> compatibility = ValidateUploadCompatibility(ncFiles, ncObjectTypes, fileName, uploadFileExtension);
            if (compatibility.IsError)
                return compatibility.Errors;

            string extension = Path.GetExtension(fileName)[1..].ToLower();
            // Takes the first path of the folder's machine whose object type extension equals the
            // upload's extension, compared case-insensitively through ToLower.
            NcmachinePath? directory = ncFolder.NcmachineNrNavigation.NcmachinePaths
                .FirstOrDefault(x => x.NcobjectTypeNrNavigation.FileExtension is not null
                                     && x.NcobjectTypeNrNavigation.FileExtension.ToLower() == extension);

            if (directory is null)
                return Error.NotFound("General.NotFound", "NCFolder directory is not configured for this file type (" + fileName + ")");

            EnsureDirectoryExist(directory.FilePath);
            // The upload name is passed as both the base name and the current name, so only a file
            // already using that exact name is moved aside, for example "part.nc" to
            // "part-001.nc".
            CreateRevisionAndMoveExistingFile(ncFiles, directory, fileName, extension, userName, fileName);

            await File.WriteAllBytesAsync(Path.Combine(directory.FilePath, fileName), fileContent, cancellationToken);

            // Runs after the move, so the moved file's new revision counts. Example: "part.nc"
            // moved to "part-001.nc" with revision 1 gives the upload revision 2; with no matching
            // files the result is 0.
            int revision = GetNextRevisionNumber(ncFiles, directory, fileName);
            await PersistUploadedNcFileAsync(ncFolder, directory, fileName, userName, revision, cancellationToken);

            return Result.Created;
        }

        /// <summary>
        /// Loads the folder tracked, with the machine's paths and their object types for the
        /// directory choice.
        /// </summary>
        private async Task<Ncfolder?> LoadNcFolderForUploadAsync(int ncFolderNr, CancellationToken cancellationToken)
        {
            return await _wtDataContext.Ncfolders
                .Include(x => x.NcobjectsFiles)
                .Include(x => x.NcmachineNrNavigation)
                .ThenInclude(x => x.NcmachinePaths)
                .ThenInclude(x => x.NcobjectTypeNrNavigation)
                .Where(x => x.Nr == ncFolderNr)
                .FirstOrDefaultAsync(cancellationToken);
        }

        /// <summary>
        /// These tracked instances are the ones that CreateRevisionAndMoveExistingFile renames, so
        /// the later revision count sees the new names and numbers.
        /// </summary>
        private async Task<List<NcfoldersObjectsFile>> LoadNcFolderFilesAsync(int ncFolderNr, CancellationToken cancellationToken)
        {
            return await _wtDataContext.NcfoldersObjectsFiles
                .Include(x => x.NcobjectsFilesNrNavigation)
                .ThenInclude(x => x.NcobjectTypeNrNavigation)
                .Where(x => x.NcfolderNr == ncFolderNr)
                .ToListAsync(cancellationToken);
        }

        /// <summary>
        /// Rejects a same-named file (case-insensitive) when the object type for the extension has
        /// EnableRctool off; with it on, the duplicate passes and is moved aside later. An unknown
        /// extension finds no type, so the first check cannot fire and the second returns the
        /// file-type error.
        /// </summary>
        private static ErrorOr<Success> ValidateUploadCompatibility(List<NcfoldersObjectsFile> ncFiles, List<NcobjectType> ncObjectTypes, string fileName, string uploadFileExtension)
        {
            NcobjectType? singleNcObjectType =
                ncObjectTypes.FirstOrDefault(t => t.FileExtension is not null &&
                                                string.Equals(t.FileExtension, uploadFileExtension, StringComparison.OrdinalIgnoreCase));

            if (ncFiles.Any(x => string.Equals(x.NcobjectsFilesNrNavigation.FileName, fileName, StringComparison.OrdinalIgnoreCase) && singleNcObjectType is not null && !singleNcObjectType.EnableRctool))
            {
                return Error.Conflict("General.Conflict", "NCFile with same name (" + fileName + ") already exists");
            }

            if (!ncObjectTypes.Any(t => t.FileExtension is not null &&
                                          string.Equals(t.FileExtension, uploadFileExtension, StringComparison.OrdinalIgnoreCase)))
            {
                return Error.Conflict("General.Conflict", "Filetype (" + uploadFileExtension + ") cannot be uploaded");
            }

            return Result.Success;
        }

        /// <summary>
        /// A match needs both the name (case-insensitive) and the directory's object type.
        /// </summary>
        private static bool ContainsFileWithName(List<NcfoldersObjectsFile> ncFiles, NcmachinePath directory, string fileName)
        {
            return ncFiles.Any(x =>
                string.Equals(x.NcobjectsFilesNrNavigation.FileName, fileName, StringComparison.OrdinalIgnoreCase) &&
                x.NcobjectsFilesNrNavigation.NcobjectTypeNr == directory.NcobjectTypeNr);
        }

        /// <summary>
        /// Takes the highest Revision among files of the directory's type whose names start with
        /// the upload's base name; "part2.nc" also counts toward "part.nc".
        /// </summary>
        private static int GetHighestKnownRevisionNumber(List<NcfoldersObjectsFile> ncFiles, NcmachinePath directory, string fileName)
        {
            string baseName = Path.GetFileNameWithoutExtension(fileName);
            IEnumerable<int> revisions = ncFiles
                .Where(x =>
                    x.NcobjectsFilesNrNavigation.FileName.StartsWith(baseName, StringComparison.OrdinalIgnoreCase) &&
                    x.NcobjectsFilesNrNavigation.NcobjectTypeNr == directory.NcobjectTypeNr)
                .Select(x => x.NcobjectsFilesNrNavigation.Revision);

            // 0 means no such file was found.
            return revisions.Any() ? revisions.Max() : 0;
        }

        private static int GetNextRevisionNumber(List<NcfoldersObjectsFile> ncFiles, NcmachinePath directory, string fileName)
        {
            int highestKnownRevision = GetHighestKnownRevisionNumber(ncFiles, directory, fileName);
            // With no known revision the new file keeps 0; otherwise it is one above the highest.
            return highestKnownRevision == 0 ? 0 : highestKnownRevision + 1;
        }

        /// <summary>
        /// Frees currentFileName by moving it to base-NNN.ext. When that target name is already
        /// taken, the holder of the target is first moved one number higher by recursion. Example:
        /// with part.nc and part-001.nc present, part-001.nc becomes part-002.nc with revision 2,
        /// then part.nc becomes part-001.nc with revision 1.
        /// </summary>
        private void CreateRevisionAndMoveExistingFile(List<NcfoldersObjectsFile> ncFiles, NcmachinePath directory, string baseFileName, string extension, string userName, string currentFileName, int targetRevisionNumber = 1)
        {
            string baseName = Path.GetFileNameWithoutExtension(baseFileName);
            // The extension comes in lowercased, so "Part.NC" is moved to "Part-001.nc".
            string newFileName = $"{baseName}-{targetRevisionNumber:000}.{extension}";

            if (ContainsFileWithName(ncFiles, directory, newFileName))
            {
                CreateRevisionAndMoveExistingFile(ncFiles, directory, baseFileName, extension, userName, newFileName, targetRevisionNumber + 1);
            }

            // This lookup matches by name alone, without the object-type condition used in
            // ContainsFileWithName.
            NcfoldersObjectsFile? renamedFile = ncFiles.FirstOrDefault(f => string.Equals(f.NcobjectsFilesNrNavigation.FileName, currentFileName, StringComparison.OrdinalIgnoreCase));
            if (renamedFile is null)
            {
                return;
            }

            string oldFilePath = Path.Combine(directory.FilePath, currentFileName);
            // When the disk file is missing, only the database row is renamed.
            if (File.Exists(oldFilePath))
            {
                // overwrite: true replaces any file already on disk under the target name.
                File.Move(oldFilePath, Path.Combine(directory.FilePath, newFileName), overwrite: true);
            }

            renamedFile.NcobjectsFilesNrNavigation.FileName = newFileName;
            renamedFile.NcobjectsFilesNrNavigation.Revision = targetRevisionNumber;
            renamedFile.NcobjectsFilesNrNavigation.DateModified = DateTime.Now;
            renamedFile.NcobjectsFilesNrNavigation.UserIdmodified = userName;
            // Staged only; the first SaveChangesAsync in PersistUploadedNcFileAsync writes these
            // renames.
            _wtDataContext.Update(renamedFile.NcobjectsFilesNrNavigation);
        }

        /// <summary>
        /// Saves twice: the first save writes the new file row (and any pending renames) so that
        /// ncFile.Nr holds its generated key, which the link row needs in the second save.
        /// </summary>
        private async Task PersistUploadedNcFileAsync(Ncfolder ncFolder, NcmachinePath directory, string fileName, string userName, int revision, CancellationToken cancellationToken)
        {
            NcobjectsFile ncFile = new()
            {
                NcobjectTypeNr = directory.NcobjectTypeNr,
                FileName = fileName,
                DateInserted = DateTime.Now,
                UserIdinserted = userName,
                UserIdmodified = userName,
                DateModified = DateTime.Now,
                Revision = revision,
                Comment = "by RMP"
            };

            _ = _wtDataContext.NcobjectsFiles.Add(ncFile);
            _ = await _wtDataContext.SaveChangesAsync(cancellationToken);

            _ = _wtDataContext.NcfoldersObjectsFiles.Add(new NcfoldersObjectsFile { NcfolderNr = ncFolder.Nr, NcobjectsFilesNr = ncFile.Nr });
            _ = await _wtDataContext.SaveChangesAsync(cancellationToken);
        }

        /// <summary>
        /// Builds, but does not start, the external transfer call: isOutCmd selects the export or
        /// import program and parameters of the port, and the returned DTO holds the program, the
        /// directory part of its path and the filled-in arguments.
        /// </summary>
        public async Task<ErrorOr<CncProcessStartDto>> RunCNCInterfaceAsync(int fileNr, int portNr, bool isOutCmd, CancellationToken cancellationToken = default)
        {
            ErrorOr<CncInterfaceContext> context = await LoadCncInterfaceContextAsync(fileNr, portNr, isOutCmd, cancellationToken);
            if (context.IsError)
                return context.Errors;

            ErrorOr<Success> rcValidation = ValidateRcStateForInterface(context.Value.NcFolder, isOutCmd);
            if (rcValidation.IsError)
                return rcValidation.Errors;

            string program = isOutCmd ? context.Value.NcPort.CommandExeOut : context.Value.NcPort.CommandExeIn;
            string argument = BuildCncInterfaceArguments(context.Value, isOutCmd);

            return new CncProcessStartDto(program, Path.GetDirectoryName(program), argument);
        }

        /// <summary>
        /// Loads the port, the file link, the folder with its machine and Rcncfolder rows, and the
        /// machine path, in that order. Each missing piece returns a Failure error rather than
        /// NotFound.
        /// </summary>
        private async Task<ErrorOr<CncInterfaceContext>> LoadCncInterfaceContextAsync(int fileNr, int portNr, bool isOutCmd, CancellationToken cancellationToken)
        {
            Ncport? ncPort = await FindCncPortAsync(portNr, isOutCmd, cancellationToken);

            if (ncPort is null)
                return Error.Failure("General.Failure", "NCPort not found");

            NcfoldersObjectsFile? ncfolderFileObject = await _wtDataContext.NcfoldersObjectsFiles
                .Include(x => x.NcobjectsFilesNrNavigation)
                .Where(x => x.NcobjectsFilesNr == fileNr)
                .FirstOrDefaultAsync(cancellationToken);

            if (ncfolderFileObject is null)
                return Error.Failure("General.Failure", "NCFile not found");

            Ncfolder? ncFolder = await _wtDataContext.Ncfolders
                .Include(x => x.NcmachineNrNavigation)
                .Include(x => x.Rcncfolders)
                .Where(x => x.Nr == ncfolderFileObject.NcfolderNr)
                .FirstOrDefaultAsync(cancellationToken);

            if (ncFolder is null)
                return Error.Failure("General.Failure", NCFolder_Not_Found);

            NcobjectsFile ncFile = ncfolderFileObject.NcobjectsFilesNrNavigation;
            NcmachinePath? ncMachinePath = await _wtDataContext.NcmachinePaths
                .Where(x => x.NcmachineNr == ncFolder.NcmachineNr && x.NcobjectTypeNr == ncFile.NcobjectTypeNr)
                .FirstOrDefaultAsync(cancellationToken);

            if (ncMachinePath is null)
                return Error.Failure("General.Failure", "NCMachinePath not found");

            return new CncInterfaceContext(ncPort, ncFolder, ncFile, ncMachinePath);
        }

        /// <summary>
        /// A port only counts when its command-line flag for the requested direction is set.
        /// </summary>
        private async Task<Ncport?> FindCncPortAsync(int portNr, bool isOutCmd, CancellationToken cancellationToken)
        {
            return isOutCmd
                ? await _wtDataContext.Ncports.FirstOrDefaultAsync(x => x.Nr == portNr && x.UseCmdLineOut, cancellationToken)
                : await _wtDataContext.Ncports.FirstOrDefaultAsync(x => x.Nr == portNr && x.UseCmdLineIn, cancellationToken);
        }

        /// <summary>
        /// Blocks the transfer only when the newest Rcncfolder row by Id targets state 3 or 4; no
        /// rows, a null ChangeToState or any other state passes.
        /// </summary>
        private static ErrorOr<Success> ValidateRcStateForInterface(Ncfolder ncFolder, bool isOutCmd)
        {
            Rcncfolder? latestRc = ncFolder.Rcncfolders
                .OrderByDescending(rc => rc.Id)
                .FirstOrDefault();

            bool isEditOrRelease = latestRc is null
                || ((int?)latestRc.ChangeToState != 3
                    && (int?)latestRc.ChangeToState != 4);

            if (isEditOrRelease)
            {
                return Result.Success;
            }

            string action = isOutCmd ? "export" : "import";
            return Error.Failure(
                "General.Failure",
                $"Data transfer interface can only run in Edit/Release/No revision mode for {action}");
        }

        /// <summary>
        /// Substitutes placeholders with plain ordinal Replace calls and inserts the values without
        /// quoting. Example: machine path "M", RelDir "sub", file "part.nc" gives %FilePath%
        /// "M/sub", %FileName% "part", %FileExtension% ".nc", %FullFileName% "M/sub/part.nc" and
        /// %CFullFileName% "M/OPT/sub/part.nc", using the platform's separator.
        /// </summary>
        private static string BuildCncInterfaceArguments(CncInterfaceContext context, bool isOutCmd)
        {
            string commandParams = isOutCmd
                ? context.NcPort.CommandParamsOut
                : context.NcPort.CommandParamsIn;

            // A null RelDir becomes an empty segment, which Path.Combine skips.
            string relDir = context.NcFile.RelDir ?? string.Empty;
            string machinePath = context.NcMachinePath.FilePath;

            return commandParams
                .Replace("%FilePath%", Path.Combine(machinePath, relDir))
                .Replace("%FileName%", Path.GetFileNameWithoutExtension(context.NcFile.FileName))
                .Replace("%FileExtension%", Path.GetExtension(context.NcFile.FileName))
                .Replace("%FullFileName%", Path.Combine(machinePath, relDir, context.NcFile.FileName))
                .Replace("%CFullFileName%", Path.Combine(machinePath, "OPT", relDir, context.NcFile.FileName))
                .Replace("%NCFolderName%", context.NcFolder.Name)
                .Replace("%NCMachineName%", context.NcFolder.NcmachineNrNavigation.Name)
                .Replace("%NCMachineNumber%", context.NcFolder.NcmachineNr.ToString());
        }

#pragma warning disable CA1812
        /// <summary>
        /// Holds the four entities loaded by LoadCncInterfaceContextAsync for the state check and
        /// argument building.
        /// </summary>
        private sealed record CncInterfaceContext(
            Ncport NcPort,
            Ncfolder NcFolder,
            NcobjectsFile NcFile,
            NcmachinePath NcMachinePath);
#pragma warning restore CA1812

        /// <summary>
        /// Builds the machine's special-function call for a folder, again without starting it.
        /// </summary>
        public async Task<ErrorOr<CncProcessStartDto>> RunSpecialFunctionAsync(
            int ncFolderNr,
            CancellationToken cancellationToken = default)
        {
            Ncfolder? ncFolder = await _wtDataContext.Ncfolders
                .Include(x => x.NcmachineNrNavigation)
                .Include(x => x.Rcncfolders)
                .Where(x => x.Nr == ncFolderNr)
                .FirstOrDefaultAsync(cancellationToken);

            if (ncFolder is null)
                return Error.Failure("General.Failure", NCFolder_Not_Found);

            Rcncfolder? latestRc = ncFolder.Rcncfolders
                .OrderByDescending(rc => rc.Id)
                .FirstOrDefault();

            // Unlike the interface check, this one admits only states 1 and 2 (or no rows at all);
            // a newest row with a null ChangeToState is rejected.
            if (latestRc is not null && (int?)latestRc.ChangeToState != 1 && (int?)latestRc.ChangeToState != 2)
            {
                return Error.Failure(
                    "General.Failure",
                    "Machine special function can only run in Edit/Release/No revision mode");
            }

            // Double quotes are removed after substitution, so they disappear both from the
            // template and from the inserted folder and machine names.
            string argument = ncFolder.NcmachineNrNavigation.CommandParams
                .Replace("%NCFolderName%", ncFolder.Name)
                .Replace("%NCMachineName%", ncFolder.NcmachineNrNavigation.Name)
                .Replace("%NCMachineNumber%", ncFolder.NcmachineNr.ToString())
                .Replace("\"", string.Empty);

            return new CncProcessStartDto(
                ncFolder.NcmachineNrNavigation.CommandExe,
                Path.GetDirectoryName(ncFolder.NcmachineNrNavigation.CommandExe),
                argument);
        }

        /// <summary>
        /// CreateDirectory also creates any missing parent directories.
        /// </summary>
        private static void EnsureDirectoryExist(string path)
        {
            if (!Directory.Exists(path))
            {
                _ = Directory.CreateDirectory(path);
            }
        }
    }
}
