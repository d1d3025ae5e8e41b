/*
 * Turns each pipeline signal (starting, started, stopping, error and ping) into a one-call
 * extension on PipelineClientApi. Each forwards its fixed SysConsts message to SendMessageAsync
 * with the caller's cancellation token and returns the ErrorOr result unchanged.
 */
using ErrorOr;
using System.Threading;
using System.Threading.Tasks;
using LanriNor.Mobile.Service.API.Features;
using LanriNor.Mobile.Shared;

namespace LanriNor.Mobile.Service.API.Extensions;

internal static class PipelineClientExtensions
{
    /// <summary>
    /// Any exception from SendMessageAsync propagates to the caller because nothing here catches
    /// it. Failures reported through ErrorOr must be checked on the returned value.
    /// </summary>
    public static async Task<ErrorOr<Success>> SendStartingAsync(this PipelineClientApi pipelineClient,
        CancellationToken cancellationToken)
    {
        return await pipelineClient.SendMessageAsync(SysConsts.CommunitationMessage_Starting, cancellationToken);
    }

    public static async Task<ErrorOr<Success>> SendStartedAsync(this PipelineClientApi pipelineClient,
        CancellationToken cancellationToken)
    {
        return await pipelineClient.SendMessageAsync(SysConsts.CommunitationMessage_Started, cancellationToken);
    }

    public static async Task<ErrorOr<Success>> SendStoppingAsync(this PipelineClientApi pipelineClient,
        CancellationToken cancellationToken)
    {
        return await pipelineClient.SendMessageAsync(SysConsts.CommunitationMessage_Stopping, cancellationToken);
    }

    /// <summary>
    /// Only the fixed error constant is sent, with no detail about the failure attached.
    /// </summary>
    public static async Task<ErrorOr<Success>> SendErrorAsync(this PipelineClientApi pipelineClient,
        CancellationToken cancellationToken)
    {
        return await pipelineClient.SendMessageAsync(SysConsts.CommunitationMessage_Error, cancellationToken);
    }

    public static async Task<ErrorOr<Success>> SendPingAsync(this PipelineClientApi pipelineClient,
        CancellationToken cancellationToken)
    {
        return await pipelineClient.SendMessageAsync(SysConsts.CommunitationMessage_Ping, cancellationToken);
    }
}
