/*
 * Carries logistics analysis parameters and converts them positionally into the application DTO.
 */
using LanriNor.Mobile.Service.Application.Dtos.LogisticsAnalysis;

namespace LanriNor.Mobile.Service.Application.Http;

public class LogisticsAnalysisRequest
{
    public DateTime? From { get; set; }
    public DateTime? To { get; set; }
    public int? Top { get; set; }
    public bool PriceOrAmount { get; set; }
    public int? Page { get; set; }
    public int? FromAccountNr { get; set; }
    public int? ToAccountNr { get; set; }
    public short? WearPart { get; set; }
}

public static class LogisticsAnalysisRequestExtensions
{
    public static LogisticsAnalysisDto ToDto(this LogisticsAnalysisRequest request)
    {
        // Every value except PriceOrAmount is nullable and passes unchanged, so an unset range,
        // paging value or account bound reaches the DTO as null; the argument order matches the
        // property order above.
        return new LogisticsAnalysisDto(
            request.From,
            request.To,
            request.Top,
            request.PriceOrAmount,
            request.Page,
            request.FromAccountNr,
            request.ToAccountNr,
            request.WearPart
        );
    }
}
