/*
 * Carries the new API service state to OnApiServerStatusChanged handlers.
 */
namespace LanriNor.Mobile.Client.Starter.Models;

public class PipelineServerEventArgs : EventArgs
{
    public PipelineServerClientState State { get; init; }
}
