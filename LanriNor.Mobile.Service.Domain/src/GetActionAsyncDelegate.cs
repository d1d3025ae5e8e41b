/*
 * Looks up an action by commission number and part number asynchronously, cancellable through the
 * token; the returned action may be null.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

using LanriNor.Mobile.Service.Domain.Models;
using LanriNor.Mobile.Service.Domain.Models.Logistics;

namespace LanriNor.Mobile.Service.Domain;

public delegate Task<LanriNor.Mobile.Service.Domain.Models.Actions.Action?> GetActionAsyncDelegate(
    CommisionNr commissionNr,
    PartNr partNr,
    CancellationToken cancellationToken);
