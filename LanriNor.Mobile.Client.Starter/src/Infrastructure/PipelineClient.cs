using System;
using System.IO;
using System.IO.Pipes;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using ErrorOr;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using LanriNor.Mobile.Client.Starter.Models;
using LanriNor.Mobile.Shared;
using LanriNor.Mobile.Shared.Domain;

namespace LanriNor.Mobile.Client.Starter.Infrastructure;

/// <summary>
/// Provides a client for sending messages to the Api Service via a pipe.
/// </summary>
/// <param name="logger">The logger instance for logging client operations.</param>
/// <param name="systemSettings">The configured system settings</param>
internal sealed class PipelineClient(
    ILogger<PipelineClient> logger,
    IOptions<SystemSettings> systemSettings) : IPipelineClient
{
    /// <summary>
    /// Gets the system settings instance.
    /// </summary>
    private SystemSettings SystemSettings => systemSettings.Value;

    /// <summary>
    /// Sends a message to the Api service via the pipe and returns an ErrorOr result indicating the outcome.
    /// </summary>
    /// <param name="message">The message to send through the pipe.</param>
    /// <param name="cancellationToken">Cancellation token to cancel the client send operation</param>
    /// <returns>An <see cref="ErrorOr{TResult}"/> with <see cref="Success"/> if the message is sent successfully, or an <see cref="Error"/> if operation was unsuccessful.</returns>
    public async Task<ErrorOr<Success>> SendMessageAsync(string message, CancellationToken cancellationToken)
    {
        // Do not attempt to sent the message if the operation was already cancelled.
        if (cancellationToken.IsCancellationRequested)
        {
            // Returning a failure here means a pre-cancelled call never opens a pipe and never
            // logs a connection attempt.
            return Error.Failure("General.Failure", "Operation was cancelled.");
        }

        // Any exception thrown while connecting or writing, including cancellation and timeout, is
        // caught by the wrapper and returned as an Unexpected error rather than thrown.
        return await ErrorHandlerContextAsync<Success>(async () =>
        {
            if (logger.IsEnabled(LogLevel.Information))
            {
                logger.LogInformation("Attempting to connect to the API pipeline...");
            }

            using NamedPipeClientStream clientStream = new NamedPipeClientStream(
                ".",
                SysConsts.CommunicationApiPipelineName,
                PipeDirection.Out,
                PipeOptions.Asynchronous);
            using CancellationTokenSource connectionTimeoutCts = new CancellationTokenSource();
            // With the default of 30 seconds the connect attempt gives up after 30 seconds even if
            // the caller's token never fires.
            TimeSpan timeout = TimeSpan.FromSeconds(SystemSettings.PipelineConnectionTimeoutInSeconds);
            connectionTimeoutCts.CancelAfter(timeout);

            // Link cancellation token with timeout
            using CancellationTokenSource linkedCts = CancellationTokenSource.CreateLinkedTokenSource(
                cancellationToken,
                connectionTimeoutCts.Token);

            // The linked token cancels the connect when either the caller cancels or the
            // connection timeout elapses, whichever comes first.
            await clientStream.ConnectAsync(linkedCts.Token);

            using StreamWriter writer = new StreamWriter(
                clientStream,
                new UTF8Encoding(false),
                bufferSize: 32,
                leaveOpen: true);

            // Only the caller's token applies to the write; the connection timeout does not bound
            // it.
            await writer.WriteLineAsync(message.AsMemory(), cancellationToken);
            // The small writer buffer may still hold part of the line, so flushing before the
            // writer is disposed pushes it into the pipe.
            await writer.FlushAsync();

            if (logger.IsEnabled(LogLevel.Information))
            {
                // The full message text is written to the log at Information level.
                logger.LogInformation("Sent message to API service pipeline: {Message}", message);
            }

            return Result.Success;
        });
    }

    /// <summary>
    /// Executes a function and handles any exceptions, returning an error result if an exception occurs.
    /// </summary>
    /// <param name="func">The function to execute.</param>
    /// <param name="errorType">The error type to use when an exception occurs.</param>
    /// <typeparam name="TResult">The type of the successful result.</typeparam>
    /// <returns>An <see cref="ErrorOr{TResult}"/> representing the result of the function or an error.</returns>
    private async Task<ErrorOr<TResult>> ErrorHandlerContextAsync<TResult>(
        Func<Task<ErrorOr<TResult>>> func,
        ErrorType errorType = ErrorType.Unexpected)
    {
        try
        {
            // Errors returned by the function pass through unchanged; only thrown exceptions reach
            // the catch block.
            return await func();
        }
        catch (Exception ex)
        {
            if (logger.IsEnabled(LogLevel.Error))
            {
                logger.LogError(ex, "Failed to send message to API service. Message: {Message}", ex.Message);
            }

            // The exception is converted using the supplied error type, which defaults to
            // Unexpected.
            return ex.ToErrorOrError<TResult>(errorType);
        }
    }
}
