using System.Data;
using System.Data.Common;

using ErrorOr;

using Microsoft.Extensions.Logging;

using Success = ErrorOr.Success;

using LanriNor.Mobile.Service.Application.Services;
using LanriNor.Mobile.Shared.Domain;

namespace LanriNor.Mobile.Service.Infrastructure.Services;

/// <summary>
/// Provides methods for managing Entity Framework Core migration operations,
/// including legacy migration history table support
/// </summary>
internal class EfCoreMigrationService(ILogger<EfCoreMigrationService> logger) : IEfCoreMigrationService
{
    /// <inheritdoc/>
    public ErrorOr<Success> CopyLegacyMigrationTable(DbConnection connection)
    {
        // Any exception from creating or running the command is caught here, so callers never see
        // a throw and must check the returned ErrorOr instead.
        try
        {
            using var cmd = connection.CreateCommand();
            cmd.CommandText = SQL_Copy_Legacy_EFMigrationTable;
            cmd.CommandType = CommandType.Text;
            // ExecuteNonQuery needs an open connection, and this method does not open it, so the
            // caller must open it first; a closed connection ends up in the catch as an error.
            cmd.ExecuteNonQuery();

            return Result.Success;
        }
        catch (Exception ex)
        {
            // Checking IsEnabled first skips the logging call entirely when Error-level logging is
            // turned off.
            if (logger.IsEnabled(LogLevel.Error))
            {
                logger.LogError(ex, "Error occurred while copying legacy EF migration history.");
            }

            // The exception is returned as an Unexpected-type error rather than rethrown.
            return ex.ToErrorOrError<Success>(ErrorType.Unexpected);
        }
    }

    /// <inheritdoc/>
    public ErrorOr<Success> CreateLegacyMigrationTable(DbConnection connection)
    {
        try
        {
            using var cmd = connection.CreateCommand();
            cmd.CommandText = SQL_Create_Legacy_EFMigrationTable;
            cmd.CommandType = CommandType.Text;
            // The script exits early when the table already exists, so calling this again succeeds
            // without changing anything.
            cmd.ExecuteNonQuery();

            return Result.Success;
        }
        catch (Exception ex)
        {
            if (logger.IsEnabled(LogLevel.Error))
            {
                logger.LogError(ex, "Error occurred while creating legacy EF migration history table.");
            }

            return ex.ToErrorOrError<Success>(ErrorType.Unexpected);
        }
    }

    #region DB File

    /// <summary>
    /// Does nothing if the source history table is missing or the _cSharp copy already exists;
    /// otherwise it creates the copy with the same columns and key and copies every row. Because of
    /// the second check, a run after the first one is a no-op and never re-copies rows.
    /// </summary>
    private const string SQL_Copy_Legacy_EFMigrationTable
        = """

        SET NOCOUNT ON;

        IF OBJECT_ID(N'[dbo].[__EFMigrationsHistory]', N'U') IS NULL
        BEGIN
            RETURN;
        END

        IF OBJECT_ID(N'[dbo].[__EFMigrationsHistory_cSharp]', N'U') IS NOT NULL
        BEGIN
            RETURN;
        END

        CREATE TABLE [dbo].[__EFMigrationsHistory_cSharp]
        (
            [MigrationId]     NVARCHAR(150) NOT NULL,
            [ProductVersion]  NVARCHAR(32)  NOT NULL,
            CONSTRAINT [PK___EFMigrationsHistory_cSharp] PRIMARY KEY ([MigrationId])
        );

        INSERT INTO [dbo].[__EFMigrationsHistory_cSharp] ([MigrationId], [ProductVersion])
        SELECT [MigrationId], [ProductVersion]
        FROM   [dbo].[__EFMigrationsHistory];

        """;

    /// <summary>
    /// If the history table is absent, it creates it and inserts exactly one seed row; if present,
    /// RETURN leaves existing rows untouched.
    /// </summary>
    private const string SQL_Create_Legacy_EFMigrationTable
        = """

        SET NOCOUNT ON;

        IF OBJECT_ID(N'dbo.__EFMigrationsHistory', N'U') IS NOT NULL
        BEGIN
            RETURN;
        END

        CREATE TABLE dbo.__EFMigrationsHistory
        (
            MigrationId    NVARCHAR(150) NOT NULL CONSTRAINT PK___EFMigrationsHistory PRIMARY KEY,
            ProductVersion NVARCHAR(32)  NOT NULL
        );

        INSERT INTO dbo.__EFMigrationsHistory (MigrationId, ProductVersion)
        VALUES (N'20220501115921_Init', N'8.0.23');
        """;

    #endregion
}
