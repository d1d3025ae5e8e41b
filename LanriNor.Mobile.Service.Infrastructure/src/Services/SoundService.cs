/*
 * Stores sound files on disk, one file per numeric id named after the id, and keeps a JSON list of
 * id and content-type entries in a system config setting. Uploads write the file, then add or
 * update the entry and save the whole list; deletes remove the file, then the entry. Reads of
 * location, bytes or SHA-256 hash first resolve the entry through GetEntryAsync, which checks the
 * id and loads the list, and then require the file to exist on disk. Outcomes come back as ErrorOr
 * values, and unexpected exceptions are logged and returned as Failure errors.
 */
using System.Security.Cryptography;
using ErrorOr;
using Microsoft.Extensions.Logging;
using LanriNor.Mobile.Service.Application.Pocos.Sounds;
using LanriNor.Mobile.Service.Application.Serialization;
using LanriNor.Mobile.Service.Application.Services;
using LanriNor.Mobile.Shared;
using LanriNor.Mobile.Shared.Domain.Dtos.Sounds;

namespace LanriNor.Mobile.Service.Infrastructure.Services;

internal class SoundService(
    ILogger<SoundService> logger,
    IConfigService configService,
    IJsonSerialization jsonSerialization) : ISoundService
{
    /// <summary>
    /// The id and content type are checked before anything touches the disk. The file is written
    /// before the list is saved, so a failure while saving leaves the new file on disk.
    /// </summary>
    public async Task<ErrorOr<Created>> UploadAsync(int id, string contentType, Stream content, string user, CancellationToken cancellationToken = default)
    {
        if (!SoundConsts.IsKnownSoundFileId(id))
        {
            return Error.Validation("General.Validation", $"Unknown sound file identifier '{id}'.");
        }

        if (!SoundConsts.IsAllowedAudioContentType(contentType))
        {
            return Error.Validation("General.Validation", $"Audio content type '{contentType}' is not supported.");
        }

        try
        {
            EnsureSoundsFolderExists();
            var soundPath = GetSoundPath(id);

            // FileMode.Create replaces any earlier file for this id, and FileShare.None keeps
            // readers out until the copy ends. The content stream is copied from its current
            // position and is not disposed here.
            await using (var fs = new FileStream(soundPath, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                await content.CopyToAsync(fs, cancellationToken);
            }

            // An unreadable or unparseable setting throws InvalidOperationException here, and the
            // catch below turns it into a Failure.
            var entries = await LoadEntriesAsync(cancellationToken);
            var existing = entries.Find(x => x.Id == id);
            if (existing is null)
            {
                entries.Add(new SoundFileEntry
                {
                    Id = id,
                    Format = contentType
                });
            }
            else
            {
                existing.Format = contentType;
            }

            // Errors from the config save pass through unchanged; success is reported as Created.
            return (await SaveEntriesAsync(entries, user, cancellationToken)).Then(_ => Result.Created);
        }
        catch (Exception ex)
        {
            if (logger.IsEnabled(LogLevel.Error))
            {
                logger.LogError(ex, "Failed to upload sound file id={Id}", id);
            }
            return Error.Failure("General.Failure", ex.Message);
        }
    }

    /// <summary>
    /// Needs both a list entry, else NotFound with "not uploaded yet", and the file on disk, else
    /// NotFound with "missing from disk". The content type comes from the entry, not from the file.
    /// </summary>
    public async Task<ErrorOr<SoundFileLocation>> GetSoundFileLocationAsync(int id, CancellationToken cancellationToken = default)
    {
        var entryResult = await GetEntryAsync(id, cancellationToken);
        if (entryResult.IsError)
        {
            return entryResult.Errors;
        }

        var soundPath = GetSoundPath(id);
        if (!File.Exists(soundPath))
        {
            return Error.NotFound("General.NotFound", $"Sound file with id '{id}' is missing from disk.");
        }

        return new SoundFileLocation
        {
            FullPath = soundPath,
            ContentType = entryResult.Value.Format
        };
    }

    public async Task<ErrorOr<SoundFileContent>> GetSoundContentAsync(int id, CancellationToken cancellationToken = default)
    {
        var entryResult = await GetEntryAsync(id, cancellationToken);
        if (entryResult.IsError)
        {
            return entryResult.Errors;
        }

        var soundPath = GetSoundPath(id);
        if (!File.Exists(soundPath))
        {
            return Error.NotFound("General.NotFound", $"Sound file with id '{id}' is missing from disk.");
        }

        try
        {
            // The whole file is loaded into memory.
            var content = await File.ReadAllBytesAsync(soundPath, cancellationToken);
            return new SoundFileContent
            {
                Content = content,
                ContentType = entryResult.Value.Format
            };
        }
        catch (Exception ex)
        {
            if (logger.IsEnabled(LogLevel.Error))
            {
                logger.LogError(ex, "Failed to read sound file id={Id}", id);
            }
            return Error.Failure("General.Failure", ex.Message);
        }
    }

    public async Task<ErrorOr<string>> GetSoundHashAsync(int id, CancellationToken cancellationToken = default)
    {
        var entryResult = await GetEntryAsync(id, cancellationToken);
        if (entryResult.IsError)
        {
            return entryResult.Errors;
        }

        var soundPath = GetSoundPath(id);
        if (!File.Exists(soundPath))
        {
            return Error.NotFound("General.NotFound", $"Sound file with id '{id}' is missing from disk.");
        }

        try
        {
            // FileShare.Read lets other readers open the file but not writers. The 32-byte digest
            // becomes a 44-character Base64 string.
            await using var fs = new FileStream(soundPath, FileMode.Open, FileAccess.Read, FileShare.Read);
            var hash = await SHA256.HashDataAsync(fs, cancellationToken);
            return Convert.ToBase64String(hash);
        }
        catch (Exception ex)
        {
            if (logger.IsEnabled(LogLevel.Error))
            {
                logger.LogError(ex, "Failed to hash sound file id={Id}", id);
            }
            return Error.Failure("General.Failure", ex.Message);
        }
    }

    /// <summary>
    /// Deleting an id that was never uploaded still returns Deleted. When no entry was removed, the
    /// list is not saved again.
    /// </summary>
    public async Task<ErrorOr<Deleted>> DeleteAsync(int id, string user, CancellationToken cancellationToken = default)
    {
        if (!SoundConsts.IsKnownSoundFileId(id))
        {
            return Error.Validation("General.Validation", $"Unknown sound file identifier '{id}'.");
        }

        try
        {
            var soundPath = GetSoundPath(id);
            if (File.Exists(soundPath))
            {
                File.Delete(soundPath);
            }

            var entries = await LoadEntriesAsync(cancellationToken);
            if (entries.RemoveAll(x => x.Id == id) == 0)
            {
                return Result.Deleted;
            }

            return (await SaveEntriesAsync(entries, user, cancellationToken)).Then(_ => Result.Deleted);
        }
        catch (Exception ex)
        {
            if (logger.IsEnabled(LogLevel.Error))
            {
                logger.LogError(ex, "Failed to delete sound file id={Id}", id);
            }
            return Error.Failure("General.Failure", ex.Message);
        }
    }

    /// <summary>
    /// Id 3 maps to a file named 3 in the sounds folder, with no extension. The format lives only
    /// in the list entry.
    /// </summary>
    private static string GetSoundPath(int id)
    {
        return Path.Combine(SysConsts.SoundsFolder, id.ToString());
    }

    private static void EnsureSoundsFolderExists()
    {
        if (!Directory.Exists(SysConsts.SoundsFolder))
        {
            Directory.CreateDirectory(SysConsts.SoundsFolder);
        }
    }

    /// <summary>
    /// Throws instead of returning errors. Upload and delete catch every exception, and
    /// GetEntryAsync catches this exception type.
    /// </summary>
    private async Task<List<SoundFileEntry>> LoadEntriesAsync(CancellationToken cancellationToken)
    {
        var value = await configService.GetSystemConfigAsync(SysConsts.SoundFileNamesKey, cancellationToken);
        // A missing or blank setting gives an empty list; a setting that cannot be read or parsed
        // throws, so the stored list is never replaced by an empty one.
        if (value.IsError && value.FirstError.Type != ErrorType.NotFound)
        {
            throw new InvalidOperationException("The soundFiles setting could not be read.");
        }

        // By this point any error can only be NotFound.
        if (value.IsError || string.IsNullOrWhiteSpace(value.Value))
        {
            return [];
        }

        var deserialized = jsonSerialization.Deserialize<List<SoundFileEntry>>(value.Value);
        if (deserialized.IsError)
        {
            throw new InvalidOperationException("The soundFiles setting could not be parsed.");
        }

        return deserialized.Value;
    }

    /// <summary>
    /// Rewrites the whole list and passes the user along with the save.
    /// </summary>
    private async Task<ErrorOr<Created>> SaveEntriesAsync(List<SoundFileEntry> entries, string user, CancellationToken cancellationToken)
    {
        var serialized = jsonSerialization.Serialize(entries);
        return await configService.SaveSystemConfigAsync(user, SysConsts.SoundFileNamesKey, serialized, cancellationToken);
    }

    /// <summary>
    /// Returns Validation for an unknown id, Failure when the list cannot be loaded, NotFound when
    /// the id has no entry, and otherwise the entry.
    /// </summary>
    private async Task<ErrorOr<SoundFileEntry>> GetEntryAsync(int id, CancellationToken cancellationToken)
    {
        if (!SoundConsts.IsKnownSoundFileId(id))
        {
            return Error.Validation("General.Validation", $"Unknown sound file identifier '{id}'.");
        }

        List<SoundFileEntry> entries;
        try
        {
            entries = await LoadEntriesAsync(cancellationToken);
        }
        catch (InvalidOperationException ex)
        {
            return Error.Failure("General.Failure", ex.Message);
        }

        var entry = entries.Find(x => x.Id == id);
        return entry is null
            ? Error.NotFound("General.NotFound", $"Sound file with id '{id}' has not been uploaded yet.")
            : entry;
    }
}
