// Stand-in for JKang.IpcServiceFramework (not served): real named-pipe calls, JSON over System.IO.Pipes.
using System.IO.Pipes;
using System.Linq.Expressions;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Newtonsoft.Json.Linq;

namespace JKang.IpcServiceFramework.Client
{
    public interface IIpcClient<TContract> where TContract : class
    {
        string Name { get; }
        /// <summary>
        /// Only result-returning calls can be made here. The library's client also has InvokeAsync
        /// overloads for void and for plain Task-returning methods.
        /// </summary>
        Task<TResult> InvokeAsync<TResult>(Expression<Func<TContract, TResult>> exp, CancellationToken cancellationToken = default);
        Task<TResult> InvokeAsync<TResult>(Expression<Func<TContract, Task<TResult>>> exp, CancellationToken cancellationToken = default);
    }

    public interface IIpcClientFactory<TContract> where TContract : class
    {
        IIpcClient<TContract> CreateClient(string name);
    }

    /// <summary>One registration per AddNamedPipeIpcClient call.</summary>
    public sealed class NamedPipeIpcClientOptions<TContract> where TContract : class
    {
        public string Name { get; set; }
        public string PipeName { get; set; }
        /// <summary>Connect timeout; a missing server fails with IpcCommunicationException after it.</summary>
        public TimeSpan ConnectionTimeout { get; set; } = TimeSpan.FromSeconds(5);
    }

    public static class NamedPipeIpcClientServiceCollectionExtensions
    {
        public static IServiceCollection AddNamedPipeIpcClient<TContract>(this IServiceCollection services, string name, string pipeName)
            where TContract : class
            => services.AddNamedPipeIpcClient<TContract>(name, pipeName, TimeSpan.FromSeconds(5));

        public static IServiceCollection AddNamedPipeIpcClient<TContract>(this IServiceCollection services, string name, string pipeName, TimeSpan connectionTimeout)
            where TContract : class
        {
            services.AddSingleton(new NamedPipeIpcClientOptions<TContract> { Name = name, PipeName = pipeName, ConnectionTimeout = connectionTimeout });
            services.TryAddSingleton<IIpcClientFactory<TContract>, NamedPipeIpcClientFactory<TContract>>();
            return services;
        }
    }

    internal sealed class NamedPipeIpcClientFactory<TContract> : IIpcClientFactory<TContract> where TContract : class
    {
        readonly IEnumerable<NamedPipeIpcClientOptions<TContract>> _options;
        public NamedPipeIpcClientFactory(IEnumerable<NamedPipeIpcClientOptions<TContract>> options) => _options = options;

        public IIpcClient<TContract> CreateClient(string name)
            => new NamedPipeIpcClient<TContract>(_options.LastOrDefault(o => o.Name == name)
                ?? throw new ArgumentException($"No IPC client named '{name}' is registered for {typeof(TContract).Name}", nameof(name)));
    }

    /// <summary>Each call: connect, send {Method, Args}, read the response, close.</summary>
    public sealed class NamedPipeIpcClient<TContract> : IIpcClient<TContract> where TContract : class
    {
        readonly NamedPipeIpcClientOptions<TContract> _options;
        public NamedPipeIpcClient(NamedPipeIpcClientOptions<TContract> options) => _options = options;
        public string Name => _options.Name;

        public Task<TResult> InvokeAsync<TResult>(Expression<Func<TContract, TResult>> exp, CancellationToken cancellationToken = default)
            => CallAsync<TResult>(exp, cancellationToken);

        public Task<TResult> InvokeAsync<TResult>(Expression<Func<TContract, Task<TResult>>> exp, CancellationToken cancellationToken = default)
            => CallAsync<TResult>(exp, cancellationToken);

        async Task<TResult> CallAsync<TResult>(LambdaExpression exp, CancellationToken ct)
        {
            if (!(exp.Body is MethodCallExpression call) || call.Object != exp.Parameters[0])
                throw new ArgumentException("The expression must be a method call on the lambda parameter, e.g. x => x.Method(args)", nameof(exp));
            var args = new JArray(call.Arguments.Select(a => IpcWire.ToToken(
                a is ConstantExpression c ? c.Value : Expression.Lambda(a).Compile().DynamicInvoke())));
            var request = new JObject { ["Method"] = call.Method.Name, ["Args"] = args };

            JObject response;
            using (var pipe = new NamedPipeClientStream(".", _options.PipeName, PipeDirection.InOut, PipeOptions.Asynchronous))
            {
                try
                {
                    await pipe.ConnectAsync((int)_options.ConnectionTimeout.TotalMilliseconds, ct).ConfigureAwait(false);
                }
                catch (Exception e) when (e is TimeoutException || e is IOException)
                {
                    throw new IpcCommunicationException($"Could not connect to IPC pipe '{_options.PipeName}' within {_options.ConnectionTimeout.TotalSeconds:0.#} s: {e.Message}", e);
                }
                try
                {
                    await IpcWire.WriteAsync(pipe, request, ct).ConfigureAwait(false);
                    response = await IpcWire.ReadAsync(pipe, ct).ConfigureAwait(false);
                }
                catch (IOException e)
                {
                    throw new IpcCommunicationException($"IPC pipe '{_options.PipeName}' failed during {typeof(TContract).Name}.{call.Method.Name}: {e.Message}", e);
                }
            }
            if (!(bool)response["Ok"])
                throw new IpcFaultException($"IPC call {typeof(TContract).Name}.{call.Method.Name} failed on the server: {(string)response["Error"]}", (string)response["ErrorType"]);
            return (TResult)IpcWire.FromToken(response["Result"], typeof(TResult));
        }
    }
}
