/*
 * Fetches extra grid columns from a table chosen by name: the listed column names are read for the
 * given foreign key values and returned as read-only row DTOs.
 */
using ErrorOr;
using LanriNor.Mobile.Service.Application.Http.GridExtension;

namespace LanriNor.Mobile.Service.Application.Repositories;

public interface IGridExtensionRepository
{
    Task<ErrorOr<IReadOnlyList<GridExtensionDataRowDto>>> GetExtensionDataAsync(
        string tableName,
        string foreignKeyColumn,
        IReadOnlyList<string> columnNames,
        IReadOnlyList<int> foreignKeyValues,
        CancellationToken cancellationToken = default);
}
