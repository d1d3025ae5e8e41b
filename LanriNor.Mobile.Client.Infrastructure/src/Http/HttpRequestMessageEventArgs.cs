/*
 * Event data that pairs a required HTTP request message with an optional caller-supplied object.
 * Both are set once, in the constructor.
 */
namespace LanriNor.Mobile.Client.Infrastructure.Http;

public class HttpRequestMessageEventArgs : EventArgs
{
    public HttpRequestMessageEventArgs(HttpRequestMessage requestMessage, object? data)
    {
        ArgumentNullException.ThrowIfNull(requestMessage);
        RequestMessage = requestMessage;
        Data = data;
    }

    public HttpRequestMessage RequestMessage { get; private set; }

    public object? Data { get; private set; }
}
