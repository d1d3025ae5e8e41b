/*
 * Lifecycle states of a pipeline client, plus Unknown and Error outside the normal sequence.
 */
namespace LanriNor.Mobile.Client.Starter.Models;

public enum PipelineServerClientState {
    Unknown,
    Error,

    Starting,
    Started,
    Stopping,
    Stopped
}
