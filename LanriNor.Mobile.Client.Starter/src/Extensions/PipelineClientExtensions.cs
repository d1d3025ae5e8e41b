/*
 * Sends the stop message through a pipeline client and returns the client's success-or-error
 * result.
 */
using ErrorOr;
using LanriNor.Mobile.Client.Starter.Application.Data;
using LanriNor.Mobile.Client.Starter.Infrastructure;
using LanriNor.Mobile.Shared;

namespace LanriNor.Mobile.Client.Starter.Extensions;

/// <summary>
/// Extensions for the pipeline client.
/// </summary>
public static class PipelineClientExtensions
{
    public static async Task<ErrorOr<Success>> SendStopAsync(this IPipelineClient pipelineClient, CancellationToken cancellationToken)
    {
        // Nothing wraps the call, so an error from SendMessageAsync reaches the caller unchanged,
        // and cancellation is passed straight through.
        return await pipelineClient.SendMessageAsync(SysConsts.CommunitationMessage_Stop, cancellationToken);
    }
}
