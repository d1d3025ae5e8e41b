/*
 * Record that pairs a domain action with the site part it is carried out on.
 */
using LanriNor.Mobile.Service.Domain.Models.Actions;
using LanriNor.Mobile.Service.Domain.Models.TransactSiteParts;

namespace LanriNor.Mobile.Service.Domain.Models.Logistics;

public record TransactBundle(Domain.Models.Actions.Action Action, ITransactSitePart SitePart);
