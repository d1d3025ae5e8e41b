using ErrorOr;
using System.Threading;
using System.Threading.Tasks;
using LanriNor.Mobile.Service.API.Features;

namespace LanriNor.Mobile.Service.API.Extensions;

internal static class PipelineClientExtensions
{
    public static async Task<ErrorOr<Success>> SendStartingAsync(this PipelineClientApi pipelineClient,
        CancellationToken cancellationToken)
    {
        var result = await pipelineClient.SendMessageAsync("STARTING", cancellationToken);
        return result;
    }

    public static async Task<ErrorOr<Success>> SendStartedAsync(this PipelineClientApi pipelineClient,
        CancellationToken cancellationToken)
    {
        var result = await pipelineClient.SendMessageAsync("STARTED", cancellationToken);
        return result;
    }

    public static async Task<ErrorOr<Success>> SendStoppingAsync(this PipelineClientApi pipelineClient,
        CancellationToken cancellationToken)
    {
        var result = await pipelineClient.SendMessageAsync("STOPPING", cancellationToken);
        return result;
    }

    public static async Task<ErrorOr<Success>> SendErrorAsync(this PipelineClientApi pipelineClient,
        CancellationToken cancellationToken)
    {
        var result = await pipelineClient.SendMessageAsync("ERROR", cancellationToken);
        return result;
    }

    public static async Task<ErrorOr<Success>> SendPingAsync(this PipelineClientApi pipelineClient,
        CancellationToken cancellationToken)
    {
        var result = await pipelineClient.SendMessageAsync("PING", cancellationToken);
        return result;
    }
}
