namespace LanriNor.Mobile.Shared.Domain.Dtos.Reporting;

/// <summary>
/// Transactions (action numbers) of one site to put into a report.
/// </summary>
public class GenerateTransactionRequest
{
    public int SiteNr { get; set; }

    public long[] Ids { get; set; } = [];
}
