/*
 * Sends a text message over a pipeline, reporting the outcome as an ErrorOr value; the token
 * allows cancelling.
 */
using ErrorOr;
using LanriNor.Mobile.Client.Starter.Models;

namespace LanriNor.Mobile.Client.Starter.Infrastructure;

public interface IPipelineClient {
    Task<ErrorOr<Success>> SendMessageAsync( string message, CancellationToken cancellationToken );
}
