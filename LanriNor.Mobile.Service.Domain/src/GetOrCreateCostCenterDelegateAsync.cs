/*
 * Resolves a cost center from a site number, cost center type number and name; a failure comes
 * back as an Exception inside the Result instead of a bare CostCenter.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

using LanriNor.Mobile.Service.Domain.Models;
using LanriNor.Mobile.Shared;
using LanriNor.Mobile.Service.Domain.Models.CostCenters;

namespace LanriNor.Mobile.Service.Domain;

public delegate Task<Result<CostCenter, Exception>> GetOrCreateCostCenterDelegateAsync(
    SiteNr siteNr,
    CostCenterTypeNr nr,
    CostCenterName name,
    CancellationToken cancellationToken);
