/*
 * Logistics analysis parameters, all optional: omitted values stay null, except PriceOrAmount,
 * which defaults to true.
 */
using System;

namespace LanriNor.Mobile.Client.Application.Http.Logistics;

public record LogisticsAnalysisRequest(DateTime? From = null, DateTime? To = null, int? Top = null, bool PriceOrAmount = true, int? Page = null, int? FromAccountNr = null, int? ToAccountNr = null, short? WearPart = null);
