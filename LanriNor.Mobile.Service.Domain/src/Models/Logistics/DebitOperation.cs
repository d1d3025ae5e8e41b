/*
 * Pairs the site part a booking changes with a sequence of actions.
 */
using LanriNor.Mobile.Service.Domain.Models.TransactSiteParts;

namespace LanriNor.Mobile.Service.Domain.Models.Logistics;

public record DebitOperation(ITransactSitePart TransactSitePart, IEnumerable<Actions.Action> Actions);
