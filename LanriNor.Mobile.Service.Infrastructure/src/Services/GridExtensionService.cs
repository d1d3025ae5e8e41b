/*
 * Looks up a grid extension entry from the configured settings by GridId, ignoring case, and uses
 * it in two ways. GetGridExtensionConfig turns the entry into a column description with titles in
 * the requested culture. GetExtensionDataAsync passes the entry's table, foreign key column and
 * column names to the repository to load rows for the given key values. Both go through FindEntry,
 * so an unknown grid gives the same NotFound error in both.
 */
using Microsoft.Extensions.Options;
using LanriNor.Mobile.Service.Application.Http.GridExtension;
using LanriNor.Mobile.Service.Application.Repositories;
using LanriNor.Mobile.Service.Application.Services;
using LanriNor.Mobile.Service.Domain.Settings;

namespace LanriNor.Mobile.Service.Infrastructure.Services;

internal class GridExtensionService(IOptions<GridExtensionSettings> settings, IGridExtensionRepository gridExtensionRepository) : IGridExtensionService
{
    public ErrorOr<GridExtensionEntryDto> GetGridExtensionConfig(string gridId, string cultureName) =>
        FindEntry(gridId).Then(entry => new GridExtensionEntryDto
        {
            GridId = entry.GridId,
            TableName = entry.TableName,
            ForeignKeyColumn = entry.ForeignKeyColumn,
            Columns = entry.Columns.Select(column => new GridExtensionColumnDto
            {
                ColumnName = column.ColumnName,
                Property = column.ColumnName,
                UniqueID = column.ColumnName,
                Title = cultureName is not null && column.Title.Translations.TryGetValue(cultureName, out var title)
                    ? title
                    : column.Title.Default
            }).ToList()
        });

    public async Task<ErrorOr<IReadOnlyList<GridExtensionDataRowDto>>> GetExtensionDataAsync(string gridId, IReadOnlyList<int> foreignKeyValues, CancellationToken cancellationToken = default) =>
        await FindEntry(gridId).ThenAsync(entry => gridExtensionRepository.GetExtensionDataAsync(
            entry.TableName,
            entry.ForeignKeyColumn,
            entry.Columns.Select(x => x.ColumnName).ToList(),
            foreignKeyValues,
            cancellationToken));

    /// <summary>
    /// When several entries differ only by case, the first one in configuration order wins.
    /// </summary>
    private ErrorOr<GridExtensionEntry> FindEntry(string gridId) =>
        settings.Value.Entries.FirstOrDefault(x => string.Equals(x.GridId, gridId, StringComparison.OrdinalIgnoreCase)) is { } entry
            ? entry
            : Error.NotFound("GridExtension.NotFound", $"No grid extension for grid '{gridId}'");
}
