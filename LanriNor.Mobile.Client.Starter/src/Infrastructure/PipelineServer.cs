/*
 * Runs one background thread that accepts one pipe client at a time, reads its status lines and
 * maps them to a PipelineServerClientState. HostingPaper also reports the API process exit through
 * ReportProcessExit. Both paths go through SetState, which raises OnApiServerStatusChanged only on
 * a real change, on the thread that called it.
 */
using System.IO.Pipes;
using System.Text;
using LanriNor.Mobile.Client.Starter.Models;
using LanriNor.Mobile.Shared;

namespace LanriNor.Mobile.Client.Starter.Infrastructure;

/// <summary>
/// Reads the status lines the API service writes to pipe "LanriNor.Mobile.Service.Starter" (STARTING, STARTED,
/// STOPPING, ERROR, PING) and raises OnApiServerStatusChanged when the state changes.
/// </summary>
internal sealed class PipelineServer(ILogger<PipelineServer> logger) : IPipelineServer
{
    private Thread? _listenerThread;

    public event EventHandler<PipelineServerEventArgs>? OnApiServerStatusChanged;

    public PipelineServerClientState CurrentState { get; private set; } = PipelineServerClientState.Unknown;

    public void Listen()
    {
        // The lock makes concurrent calls start at most one listener thread; later calls just
        // return.
        lock (this)
        {
            if (_listenerThread != null)
            {
                return;
            }
            // A background thread does not keep the application alive when it exits.
            _listenerThread = new Thread(ListenLoop) { IsBackground = true, Name = "Starter Pipeline Server" };
            _listenerThread.Start();
        }
    }

    public void ReportProcessExit(bool hasError) => SetState(hasError ? PipelineServerClientState.Error : PipelineServerClientState.Stopped);

    private void ListenLoop()
    {
        while (true)
        {
            try
            {
                // One server instance, inbound only; a new pipe is created for each client after
                // the previous one disconnects.
                using var serverStream = new NamedPipeServerStream(SysConsts.CommunicationStarterPipelineName, PipeDirection.In, 1, PipeTransmissionMode.Byte);
                serverStream.WaitForConnection();
                using var reader = new StreamReader(serverStream, new UTF8Encoding(false));
                // ReadLine returns null when the client disconnects, which ends this connection.
                // Lines are trimmed and upper-cased, so " started" matches; unmatched lines such
                // as PING change nothing.
                while (reader.ReadLine() is { } line)
                {
                    switch (line.Trim().ToUpperInvariant())
                    {
                        case SysConsts.CommunitationMessage_Starting: SetState(PipelineServerClientState.Starting); break;
                        case SysConsts.CommunitationMessage_Started: SetState(PipelineServerClientState.Started); break;
                        case SysConsts.CommunitationMessage_Stopping: SetState(PipelineServerClientState.Stopping); break;
                        case SysConsts.CommunitationMessage_Error: SetState(PipelineServerClientState.Error); break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any pipe failure is logged and retried after one second, so the loop never ends.
                logger.LogError(ex, "Starter pipeline server failed, listening again.");
                Thread.Sleep(1000);
            }
        }
    }

    private void SetState(PipelineServerClientState state)
    {
        // A repeated message raises no event; CurrentState is not reset when a client disconnects.
        if (CurrentState == state)
        {
            return;
        }
        CurrentState = state;
        logger.LogInformation("API service state: {State}", state);
        OnApiServerStatusChanged?.Invoke(this, new PipelineServerEventArgs { State = state });
    }
}
