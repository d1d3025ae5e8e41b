/*
 * Copies or creates a legacy migration table through a DbConnection supplied by the caller,
 * running synchronously and returning Success or an error.
 */
using ErrorOr;
using System.Data.Common;

namespace LanriNor.Mobile.Service.Application.Services;

public interface IEfCoreMigrationService
{
    ErrorOr<Success> CopyLegacyMigrationTable(DbConnection connection);

    ErrorOr<Success> CreateLegacyMigrationTable(DbConnection connection);
}
