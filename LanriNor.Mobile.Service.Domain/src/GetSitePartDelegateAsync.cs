/*
 * Looks up a site part by a site number and part number tuple; the task may yield null.
 */
using System.Threading;
using System.Threading.Tasks;

using LanriNor.Mobile.Service.Domain.Models;
using LanriNor.Mobile.Service.Domain.Models.SiteParts;

namespace LanriNor.Mobile.Service.Domain;

public delegate Task<SitePart?> GetSitePartDelegateAsync(
    (SiteNr, PartNr) id,
    CancellationToken cancellationToken);
