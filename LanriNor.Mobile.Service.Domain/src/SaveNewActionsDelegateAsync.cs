/*
 * Asynchronously saves a sequence of domain actions and hands back a Tid value from the logistics
 * models.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

using LanriNor.Mobile.Service.Domain.Models.Actions;
using Action = LanriNor.Mobile.Service.Domain.Models.Actions.Action;

namespace LanriNor.Mobile.Service.Domain;

public delegate Task<Models.Logistics.Tid> SaveNewActionsDelegateAsync(
    IEnumerable<Action> actions,
    CancellationToken cancellationToken);
