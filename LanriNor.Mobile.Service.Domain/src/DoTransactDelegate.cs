/*
 * Runs a transaction step on a bundle, yielding either a bundle or a TransactError.
 */
using LanriNor.Mobile.Shared;
using LanriNor.Mobile.Service.Domain.Models.Logistics;

namespace LanriNor.Mobile.Service.Domain;

public delegate Result<TransactBundle, TransactError> DoTransactDelegate(
    TransactBundle bundle);
