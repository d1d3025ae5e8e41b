/*
 * Asynchronously saves a sequence of site parts; the outcome comes back as a TransactError value
 * rather than a Result.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

using LanriNor.Mobile.Service.Domain.Models.Logistics;
using LanriNor.Mobile.Service.Domain.Models.SiteParts;

namespace LanriNor.Mobile.Service.Domain;

public delegate Task<TransactError> SaveSitePartsDelegateAsync(
    IEnumerable<SitePart> siteParts,
    CancellationToken cancellationToken);
