using ErrorOr;
using LanriNor.Mobile.Service.Application.Dtos.LogisticsTransaction;
using LanriNor.Mobile.Service.Domain.Models.LogisticsTransactions;

namespace LanriNor.Mobile.Service.Application.Services;

/// <summary>
/// Processes logistic transactions.
/// </summary>
public interface ITransactionService
{
    /// <summary>
    /// Processes the transaction action.
    /// </summary>
    /// <param name="action">The unvalidated action.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>A task that represents the asynchronous operation. The task result contains a <see cref="TransactionResultDto"/> or an error otherwise.</returns>
    Task<ErrorOr<TransactionResultDto>> ProcessTransactionAsync(UnValidatedActionDto action, CancellationToken cancellationToken = default);

    /// <summary>
    /// Processes the transaction actions.
    /// </summary>
    /// <param name="actions">The unvalidated actions.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>A task that represents the asynchronous operation. The task result contains a <see cref="TransactionResultDto"/> or an error otherwise.</returns>
    Task<ErrorOr<TransactionResultDto>> ProcessTransactionsAsync(List<UnValidatedActionDto> actions, CancellationToken cancellationToken = default);
}
