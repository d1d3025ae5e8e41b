/*
 * Runs a background watcher that accepts one client at a time on an inbound named pipe and reads
 * text lines from it. Start builds the server stream and the reader, then launches the watcher.
 * The watcher calls ExecuteIterationAsync repeatedly until the shared stop token is cancelled or
 * an iteration returns false. A line equal to SysConsts.CommunitationMessage_Stop, in any letter
 * case, cancels the token source passed to the constructor. That ends this loop and also signals
 * every other holder of the token. End of stream, or any unexpected error, disconnects the client
 * so that the next iteration waits for a new one.
 */
using System.IO.Pipes;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using ErrorOr;
using Microsoft.Extensions.Logging;
using LanriNor.Mobile.Service.Infrastructure;
using LanriNor.Mobile.Shared;

namespace LanriNor.Mobile.Service.API.Features
{
    /// <summary>
    /// Listens on the inbound pipe "LanriNor.Mobile.Service.API". A STOP line cancels the shared
    /// system stop token source, which also ends this watcher.
    /// </summary>
    internal sealed class PipelineServerApi(ILogger<PipelineServerApi> logger, CancellationTokenSource systemStopTokenSource) : InfrastructureBase(logger), IDisposable
    {
        private readonly CancellationTokenSource _systemStopTokenSource = systemStopTokenSource;
        private NamedPipeServerStream? _serverStream;
        private StreamReader? _pipelineReader;

        private Thread? _watcherThread;
        private bool _disposedValue;

        #region Start, Stop 

        /// <summary>
        /// Synchronized locks the instance, so concurrent Start calls cannot both create a stream
        /// and a thread. While _watcherThread is set, later calls return early.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void Start()
        {
            if (_watcherThread != null)
            {
                return;
            }
            // maxNumberOfServerInstances is 1, so only one server instance of this pipe name can
            // exist. PipeDirection.In makes this end read-only.
            _serverStream = new NamedPipeServerStream(SysConsts.CommunicationApiPipelineName, PipeDirection.In, 1, PipeTransmissionMode.Byte, PipeOptions.Asynchronous);
            // The reader uses UTF-8 without a BOM, detects a byte-order mark if one arrives, and
            // has a 32-byte buffer. leaveOpen is true, so Dispose closes the reader and the stream
            // separately.
            _pipelineReader = new StreamReader(_serverStream, new UTF8Encoding(false), true, 32, true);

            // Thread takes a void delegate, so this async lambda runs on the new thread only until
            // its first incomplete await. The rest of the loop continues wherever the awaited
            // tasks resume.
            _watcherThread = new Thread(async () => await WatcherThreadProcAsync())
            {
                IsBackground = true,
                Name = "Pipeline API Server Watcher Thread",
            };
            _watcherThread.Start();
        }
        private async Task WatcherThreadProcAsync()
        {
            if (Logger.IsEnabled(LogLevel.Information))
            {
                Logger.LogInformation("Pipeline API server watcher thread started.");
            }
            // The token comes from the shared source, so a cancellation made elsewhere ends this
            // loop as well as a STOP line does.
            CancellationToken cancellationToken = _systemStopTokenSource.Token;
            while (cancellationToken.IsCancellationRequested == false)
            {
                bool result = await ExecuteIterationAsync(cancellationToken);
                if (!result)
                {
                    break;
                }
            }
            // Clearing the field lets a later Start call create a new watcher.
            _watcherThread = null;
        }
        private async Task<bool> ExecuteIterationAsync(CancellationToken cancellationToken)
        {
            try
            {
                // After a disconnect the stream is no longer connected, so the next iteration
                // waits here for a new client.
                if (_serverStream!.IsConnected == false)
                {
                    await _serverStream.WaitForConnectionAsync(cancellationToken);
                }
                // ReadLineAsync returns null at end of stream, which happens when the client
                // closes its end of the pipe.
                var data = await _pipelineReader!.ReadLineAsync(cancellationToken);
                return await HandleMessageAsync(data, cancellationToken);
            }
            catch (OperationCanceledException ex)
            {
                // Cancellation of the shared token returns false, which breaks the watcher loop.
                if (Logger.IsEnabled(LogLevel.Information))
                {
                    Logger.LogInformation(ex, "Pipeline server watcher thread is stopping due to cancellation.");
                }
                return false;
            }
            catch (ObjectDisposedException)
            {
                // This exception is raised when Dispose has closed the stream or the reader during
                // a wait or a read.
                if (Logger.IsEnabled(LogLevel.Information))
                {
                    Logger.LogInformation("Pipeline server watcher thread is stopping due to disposal.");
                }
                return false;
            }
            catch (Exception ex)
            {
                if (Logger.IsEnabled(LogLevel.Error))
                {
                    Logger.LogError(ex, "Error in pipeline server watcher thread. Disconnecting from pipeline and trying again.");
                }
                // Any other error drops the current client and falls through to return true, so
                // the loop goes on and waits for a new connection.
                await DisconnectAndWaitAsync(cancellationToken);
            }
            return true;
        }

        private async Task<bool> HandleMessageAsync(string? data, CancellationToken cancellationToken)
        {
            // The stop check runs first and ignores letter case.
            if (string.Equals(SysConsts.CommunitationMessage_Stop, data, StringComparison.OrdinalIgnoreCase))
            {
                if (Logger.IsEnabled(LogLevel.Information))
                {
                    Logger.LogInformation("Received stop command on pipeline from starter server. Initiating system shutdown.");
                }
                // Cancelling the shared source signals every holder of its token. Returning false
                // ends this loop without waiting for the next token check.
                await _systemStopTokenSource.CancelAsync();
                return false;
            }
            else if (data is null)
            {
                if (Logger.IsEnabled(LogLevel.Warning))
                {
                    Logger.LogWarning("Received null data on pipeline from starter server. Disconnecting and waiting.");
                }
                // A null line means the client has closed its end. Disconnecting frees the single
                // server instance for the next client.
                await DisconnectAndWaitAsync(cancellationToken);
            }
            else if (string.IsNullOrEmpty(data) == false)
            {
                // Empty lines are skipped without logging, and only non-empty unknown text is
                // logged.
                if (Logger.IsEnabled(LogLevel.Warning))
                {
                    Logger.LogWarning("Received unknown data on pipeline from starter server: {Data}", data);
                }
            }
            return true;
        }

        private Task<ErrorOr<Success>> DisconnectAndWaitAsync(CancellationToken cancellationToken)
        {
            return ErrorHandlerContextAsync<Success>(async () =>
            {
                _serverStream!.Disconnect();
                // Adds a 1 ms pause before the next wait for a connection. A cancelled token makes
                // the delay throw, which is left to ErrorHandlerContextAsync. Both callers ignore
                // the returned result.
                await Task.Delay(1, cancellationToken);
                return Result.Success;
            }, ErrorType.Unexpected);
        }
        #endregion

        #region IDisposable

        private void Dispose(bool disposing)
        {
            if (!_disposedValue)
            {
                if (disposing)
                {
                    // The reader was opened with leaveOpen, so the stream must be disposed on its
                    // own after it.
                    _pipelineReader?.Dispose();
                    _serverStream?.Dispose();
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
