// Stand-in for JKang.IpcServiceFramework (not served): real named-pipe calls, JSON over System.IO.Pipes.
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace JKang.IpcServiceFramework
{
    /// <summary>The server ran the call and it threw; Message carries the server's message.</summary>
    public class IpcFaultException : Exception
    {
        public IpcFaultException(string message, string remoteExceptionType) : base(message)
            => RemoteExceptionType = remoteExceptionType;
        public string RemoteExceptionType { get; }
    }

    /// <summary>The pipe could not be reached (no server, connect timeout) or broke mid-call.</summary>
    public class IpcCommunicationException : Exception
    {
        public IpcCommunicationException(string message, Exception inner = null) : base(message, inner) { }
    }

    /// <summary>
    /// Wire format, one request and one response per connection, each a 4-byte little-endian length
    /// followed by UTF-8 JSON. Request {Method, Args[]}; response {Ok, Result, Error, ErrorType}.
    /// No $type: both ends (de)serialize by the contract method's parameter / return types.
    /// </summary>
    internal static class IpcWire
    {
        internal static readonly JsonSerializer Serializer = JsonSerializer.Create(new JsonSerializerSettings
        {
            TypeNameHandling = TypeNameHandling.None,
            DateParseHandling = DateParseHandling.None,
        });

        internal static JToken ToToken(object value)
            => value == null ? JValue.CreateNull() : JToken.FromObject(value, Serializer);

        internal static object FromToken(JToken token, Type type)
            => token == null || token.Type == JTokenType.Null
                ? (type.IsValueType ? Activator.CreateInstance(type) : null)
                : token.ToObject(type, Serializer);

        internal static async Task WriteAsync(Stream stream, JObject message, CancellationToken ct)
        {
            var body = Encoding.UTF8.GetBytes(message.ToString(Formatting.None));
            var frame = new byte[4 + body.Length];
            BitConverter.GetBytes(body.Length).CopyTo(frame, 0); // little-endian on all targets here
            body.CopyTo(frame, 4);
            await stream.WriteAsync(frame, 0, frame.Length, ct).ConfigureAwait(false);
            await stream.FlushAsync(ct).ConfigureAwait(false);
        }

        internal static async Task<JObject> ReadAsync(Stream stream, CancellationToken ct)
        {
            var length = BitConverter.ToInt32(await ReadExactlyAsync(stream, 4, ct).ConfigureAwait(false), 0);
            if (length < 0 || length > 256 * 1024 * 1024) throw new InvalidDataException("Bad IPC frame length " + length);
            var body = await ReadExactlyAsync(stream, length, ct).ConfigureAwait(false);
            using var reader = new JsonTextReader(new StringReader(Encoding.UTF8.GetString(body))) { DateParseHandling = DateParseHandling.None };
            return JObject.Load(reader);
        }

        static async Task<byte[]> ReadExactlyAsync(Stream stream, int count, CancellationToken ct)
        {
            var buffer = new byte[count];
            for (int read = 0; read < count;)
            {
                int n = await stream.ReadAsync(buffer, read, count - read, ct).ConfigureAwait(false);
                if (n == 0) throw new EndOfStreamException("IPC pipe closed before the message was complete");
                read += n;
            }
            return buffer;
        }
    }
}
