/*
 * An asynchronous transaction entry that takes an action not yet validated and returns either a
 * Tid or a TransactError inside a Result.
 */
using System.Threading;
using System.Threading.Tasks;

using LanriNor.Mobile.Service.Domain.Models.Actions;
using LanriNor.Mobile.Shared;
using LanriNor.Mobile.Service.Domain.Models.Logistics;

namespace LanriNor.Mobile.Service.Domain;

public delegate Task<Result<Tid, TransactError>> TransactAsyncDelegate(
        UnValidatedAction action, 
        CancellationToken cancellationToken);
