/*
 * Sends text lines one way over a local named pipe whose name comes from
 * SysConsts.CommunicationStarterPipelineName. A caller sets IsPipelineAllowed, calls ConnectAsync
 * once, then calls SendMessageAsync for each message. While IsPipelineAllowed is false, both
 * methods return Success without touching the pipe. The single client stream lives as long as the
 * instance and is closed only by Dispose, so each message opens its own writer that leaves the
 * stream open. Both methods run their work inside the inherited ErrorHandlerContextAsync with
 * ErrorType.Unexpected.
 */
using System.IO.Pipes;
using System.Text;
using ErrorOr;
using Microsoft.Extensions.Logging;
using LanriNor.Mobile.Service.Infrastructure;
using LanriNor.Mobile.Shared;

namespace LanriNor.Mobile.Service.API.Features
{
    /// <summary>
    /// Write-only client for the local pipe "LanriNor.Mobile.Service.Starter". The stream is created
    /// once per instance and disposed with it.
    /// </summary>
    internal sealed class PipelineClientApi(ILogger<PipelineClientApi> logger) : InfrastructureBase(logger), IDisposable
    {
        /// <summary>
        /// Server name "." means the local machine, PipeDirection.Out makes this end write-only,
        /// and PipeOptions.Asynchronous lets the connect and write calls run without blocking a
        /// thread.
        /// </summary>
        private readonly NamedPipeClientStream _clientStream = new(".", SysConsts.CommunicationStarterPipelineName, PipeDirection.Out, PipeOptions.Asynchronous);
        private bool _disposedValue;

        /// <summary>
        /// Defaults to false, so until a caller sets it, ConnectAsync and SendMessageAsync only log
        /// and report Success.
        /// </summary>
        public bool IsPipelineAllowed { get; set; }

        public async Task<ErrorOr<Success>> ConnectAsync(CancellationToken cancellationToken)
        {
            // An already cancelled token returns a Failure error at once, without entering the
            // error handler.
            if (cancellationToken.IsCancellationRequested)
            {
                return Error.Failure("General.Failure", "Operation was cancelled.");
            }
            var result = await ErrorHandlerContextAsync<Success>(async () =>
            {
                if (IsPipelineAllowed == false)
                {
                    if (Logger.IsEnabled(LogLevel.Information))
                    {
                        Logger.LogInformation("Startup service pipeline connection is not allowed.");
                    }
                    return Result.Success;
                }
                if (Logger.IsEnabled(LogLevel.Information))
                {
                    Logger.LogInformation("Attempting to connect to the Startup service pipeline...");
                }
                // Waits until the server end of the pipe accepts the connection or the token is
                // cancelled.
                await _clientStream.ConnectAsync(cancellationToken);
                if (Logger.IsEnabled(LogLevel.Information))
                {
                    Logger.LogInformation("Connected to the Startup service pipeline successfully.");
                }
                return Result.Success;
            }, ErrorType.Unexpected);
            return result;
        }

        public async Task<ErrorOr<Success>> SendMessageAsync(string message, CancellationToken cancellationToken)
        {
            if (cancellationToken.IsCancellationRequested)
            {
                return Error.Failure("General.Failure", "Operation was cancelled.");
            }
            var result = await ErrorHandlerContextAsync<Success>(async () =>
            {
                if (IsPipelineAllowed == false)
                {
                    if (Logger.IsEnabled(LogLevel.Information))
                    {
                        Logger.LogInformation("Sending message to startup pipeline is not allowed.");
                    }
                    return Result.Success;
                }
                // Sending before ConnectAsync has connected, or after the server has dropped the
                // connection, yields a Failure error instead of a write.
                if (_clientStream.IsConnected == false)
                {
                    if (Logger.IsEnabled(LogLevel.Warning))
                    {
                        Logger.LogWarning("Cannot send message to startup pipeline because the client is not connected.");
                    }
                    return Error.Failure("General.Failure", "The client is not connected to the startup pipeline.");
                }
                // The writer emits no byte-order mark and uses a 32-character buffer. leaveOpen is
                // true, so disposing the writer at the end of the block keeps _clientStream usable
                // for later messages.
                using (StreamWriter writer = new(_clientStream, new UTF8Encoding(false), 32, true))
                {
                    // WriteLineAsync appends the line terminator, so a reader that reads line by
                    // line receives each message as one line.
                    await writer.WriteLineAsync(message.AsMemory(), cancellationToken);
                    // Pushes the buffered characters into the pipe before the writer is disposed.
                    await writer.FlushAsync();
                    if (Logger.IsEnabled(LogLevel.Information))
                    {
                        Logger.LogInformation("Sent message to startup pipeline: {Message}", message);
                    }
                    return Result.Success;
                }
            }, ErrorType.Unexpected);
            return result;
        }

        #region IDisposable

        private void Dispose(bool disposing)
        {
            // The flag makes repeated Dispose calls harmless, so the stream is disposed only once.
            if (!_disposedValue)
            {
                if (disposing)
                {
                    _clientStream.Dispose();
                }

                _disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
