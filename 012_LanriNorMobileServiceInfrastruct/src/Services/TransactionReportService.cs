using System.Globalization;
using System.Text;
using LanriNor.Mobile.Service.Application.Services;
using LanriNor.Mobile.Service.Infrastructure.Persistence;
using LanriNor.Mobile.Shared;
using LanriNor.Mobile.Shared.Domain.Dtos.Reporting;

namespace LanriNor.Mobile.Service.Infrastructure.Services;

/// <summary>
/// Writes the chosen actions of a site as a semicolon-separated file that Excel opens.
/// </summary>
internal class TransactionReportService(WTDataDbContext dbContext) : ITransactionReportService
{
    public async Task<string> GenerateTransactionReportAsync(GenerateTransactionRequest generateTransactionReport, CancellationToken cancellationToken = default)
    {
        var ids = generateTransactionReport.Ids.Select(x => (int)x).ToList();
        var siteNr = generateTransactionReport.SiteNr;

        var rows = await dbContext.Actions.AsNoTracking()
            .Where(x => ids.Contains(x.Nr)
                        && (x.AccountNrFromNavigation.SiteNr == siteNr || x.AccountNrToNavigation.SiteNr == siteNr))
            .OrderBy(x => x.DateStart)
            .Select(x => new
            {
                x.Nr,
                x.Tid,
                x.DateStart,
                ActionType = dbContext.ActionTypes.Where(t => t.Nr == x.ActionTypeNr).Select(t => t.Caption).FirstOrDefault(),
                PartUnr = x.Part!.Unr,
                PartUid = x.Part.Uid,
                x.Value,
                x.Price,
                From = x.AccountNrFromNavigation.Caption,
                To = x.AccountNrToNavigation.Caption,
                x.UserName,
                x.Text
            })
            .ToListAsync(cancellationToken);

        var csv = new StringBuilder("Nr;Tid;Date;ActionType;PartNr;PartId;Value;Price;From;To;User;Text\r\n");
        foreach (var r in rows)
        {
            csv.AppendJoin(';', new object?[] { r.Nr, r.Tid, r.DateStart?.ToString("g", CultureInfo.CurrentCulture), r.ActionType, r.PartUnr, r.PartUid, r.Value, r.Price, r.From, r.To, r.UserName, r.Text }
                   .Select(v => Escape(Convert.ToString(v, CultureInfo.CurrentCulture))))
               .Append("\r\n");
        }

        Directory.CreateDirectory(SysConsts.TempReportFolder);
        var fileName = Path.Combine(SysConsts.TempReportFolder, $"{Guid.NewGuid()}.csv");
        await File.WriteAllTextAsync(fileName, csv.ToString(), Encoding.UTF8, cancellationToken);
        return fileName;
    }

    private static string Escape(string? value) =>
        value is null ? string.Empty
        : value.IndexOfAny([';', '"', '\r', '\n']) >= 0 ? $"\"{value.Replace("\"", "\"\"")}\"" : value;
}
