// Stand-in for JKang.IpcServiceFramework (not served): real named-pipe calls, JSON over System.IO.Pipes.
using System.IO.Pipes;
using System.Reflection;
using Newtonsoft.Json.Linq;

namespace JKang.IpcServiceFramework.Hosting
{
    /// <summary>
    /// Serves one contract on one pipe name until cancelled. Each connection runs on its own task:
    /// read {Method, Args}, invoke by reflection on the service (awaiting Tasks), write the result or error.
    /// </summary>
    public sealed class NamedPipeIpcServer<TContract> where TContract : class
    {
        readonly string _pipeName;
        readonly Func<TContract> _serviceFactory;
        readonly Dictionary<string, MethodInfo> _methods;

        public NamedPipeIpcServer(string pipeName, TContract service) : this(pipeName, () => service) { }

        /// <summary>serviceFactory is called once per request (e.g. to make a DI scope's instance).</summary>
        public NamedPipeIpcServer(string pipeName, Func<TContract> serviceFactory)
        {
            _pipeName = pipeName ?? throw new ArgumentNullException(nameof(pipeName));
            _serviceFactory = serviceFactory ?? throw new ArgumentNullException(nameof(serviceFactory));
            // Methods are keyed by name and argument count only, so overloads that share both
            // collapse to whichever is found first. The library's requests also carry parameter
            // types, which it uses to tell such overloads apart.
            _methods = new[] { typeof(TContract) }.Concat(typeof(TContract).GetInterfaces())
                .SelectMany(t => t.GetMethods())
                .GroupBy(m => m.Name + "/" + m.GetParameters().Length)
                .ToDictionary(g => g.Key, g => g.First());
        }

        public string PipeName => _pipeName;

        /// <summary>Called with errors of single connections (the server keeps running).</summary>
        public Action<Exception> OnError { get; set; }

        /// <summary>Accepts clients until the token is cancelled; completes (without throwing) when it is.</summary>
        public async Task RunAsync(CancellationToken cancellationToken)
        {
            var running = new List<Task>();
            while (!cancellationToken.IsCancellationRequested)
            {
                var pipe = new NamedPipeServerStream(_pipeName, PipeDirection.InOut, NamedPipeServerStream.MaxAllowedServerInstances,
                    PipeTransmissionMode.Byte, PipeOptions.Asynchronous);
                try
                {
                    using (cancellationToken.Register(pipe.Dispose)) // also unblocks runtimes that ignore the token
                        await pipe.WaitForConnectionAsync(cancellationToken).ConfigureAwait(false);
                }
                catch (Exception) when (cancellationToken.IsCancellationRequested)
                {
                    pipe.Dispose();
                    break;
                }
                catch (Exception e)
                {
                    pipe.Dispose();
                    OnError?.Invoke(e);
                    await Task.Delay(100).ConfigureAwait(false);
                    continue;
                }
                running.RemoveAll(t => t.IsCompleted);
                running.Add(Task.Run(() => HandleAsync(pipe, cancellationToken)));
            }
            try { await Task.WhenAll(running).ConfigureAwait(false); } catch { }
        }

        async Task HandleAsync(NamedPipeServerStream pipe, CancellationToken ct)
        {
            using (pipe)
            {
                try
                {
                    var request = await IpcWire.ReadAsync(pipe, ct).ConfigureAwait(false);
                    var response = await InvokeAsync(request).ConfigureAwait(false);
                    await IpcWire.WriteAsync(pipe, response, ct).ConfigureAwait(false);
                }
                catch (Exception e) when (!ct.IsCancellationRequested)
                {
                    OnError?.Invoke(e);
                }
                catch { }
            }
        }

        async Task<JObject> InvokeAsync(JObject request)
        {
            try
            {
                var name = (string)request["Method"];
                var args = (JArray)request["Args"] ?? new JArray();
                if (!_methods.TryGetValue(name + "/" + args.Count, out var method))
                    throw new MissingMethodException($"{typeof(TContract).Name} has no method {name} with {args.Count} parameter(s)");
                var parameters = method.GetParameters();
                var values = parameters.Select((p, i) => IpcWire.FromToken(args[i], p.ParameterType)).ToArray();
                object result = method.Invoke(_serviceFactory(), values);
                if (result is Task task)
                {
                    await task.ConfigureAwait(false);
                    var type = task.GetType();
                    result = method.ReturnType.IsGenericType ? type.GetProperty("Result").GetValue(task) : null;
                }
                return new JObject { ["Ok"] = true, ["Result"] = IpcWire.ToToken(result) };
            }
            catch (Exception e)
            {
                while ((e is TargetInvocationException || e is AggregateException) && e.InnerException != null) e = e.InnerException;
                // Every failure sends the exception's message and full type name back to the
                // client. The library's server includes such details only when its
                // IncludeFailureDetailsInResponse option is turned on.
                return new JObject { ["Ok"] = false, ["Error"] = e.Message, ["ErrorType"] = e.GetType().FullName };
            }
        }
    }
}
