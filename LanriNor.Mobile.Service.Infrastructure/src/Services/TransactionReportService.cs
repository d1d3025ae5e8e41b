/*
 * Builds an Excel file of the bookings of the requested parts that touch one site, ordered by
 * start date. It queries the actions with names of related rows filled in, writes them to a new
 * file in the temporary report folder, and returns that path.
 */
using LanriNor.Mobile.Service.Application.Services;
using LanriNor.Mobile.Service.Infrastructure.Persistence;
using LanriNor.Mobile.Shared;
using LanriNor.Mobile.Shared.Domain.Dtos.Reporting;
using MiniExcelLibs;

namespace LanriNor.Mobile.Service.Infrastructure.Services;

/// <summary>
/// Writes the bookings (actions) of the chosen parts on a site as an Excel workbook.
/// </summary>
internal class TransactionReportService(WTDataDbContext dbContext) : ITransactionReportService
{
    public async Task<string> GenerateTransactionReportAsync(GenerateTransactionRequest generateTransactionReport, CancellationToken cancellationToken = default)
    {
        // Converts each requested id to int so Contains can compare it with PartId in the
        // translated IN list.
        var ids = generateTransactionReport.Ids.Select(x => (int)x).ToList();
        var siteNr = generateTransactionReport.SiteNr;

        var rows = await dbContext.Actions.AsNoTracking()
            .Where(x => ids.Contains(x.PartId)
                        && (x.AccountNrFromNavigation.SiteNr == siteNr || x.AccountNrToNavigation.SiteNr == siteNr))
            .OrderBy(x => x.DateStart)
            .Select(x => new
            {
                x.Nr,
                x.Tid,
                Date = x.DateStart,
                ActionType = dbContext.ActionTypes.Where(t => t.Nr == x.ActionTypeNr).Select(t => t.Caption).FirstOrDefault(),
                PartNr = x.Part!.Unr,
                PartId = x.Part.Uid,
                x.Value,
                x.Price,
                From = x.AccountNrFromNavigation.Caption,
                To = x.AccountNrToNavigation.Caption,
                User = x.UserName,
                x.Text
            })
            .ToListAsync(cancellationToken);

        // CreateDirectory does nothing if the folder exists, and the GUID name keeps concurrent
        // reports from overwriting each other; the returned file is left for the caller to use and
        // remove.
        Directory.CreateDirectory(SysConsts.TempReportFolder);
        var fileName = Path.Combine(SysConsts.TempReportFolder, $"{Guid.NewGuid()}.xlsx");
        // MiniExcel writes the anonymous type's property names (Nr, Tid, Date, ...) as the header
        // row of the "Transactions" sheet.
        await MiniExcel.SaveAsAsync(fileName, rows, sheetName: "Transactions", cancellationToken: cancellationToken);
        return fileName;
    }
}
