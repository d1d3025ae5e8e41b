/*
 * Listen starts the pipeline server; CurrentState and OnApiServerStatusChanged expose api server
 * state; ReportProcessExit passes whether the process failed.
 */
using LanriNor.Mobile.Client.Starter.Models;

namespace LanriNor.Mobile.Client.Starter.Infrastructure;

public interface IPipelineServer {
    event EventHandler<PipelineServerEventArgs>? OnApiServerStatusChanged;
    
    PipelineServerClientState CurrentState { get; }
    
    void Listen();
    
    void ReportProcessExit(bool hasError);
}
