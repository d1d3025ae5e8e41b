/*
 * Lists the server lifecycle states, written to and read from JSON by name rather than number.
 */
using System.Text.Json.Serialization;

namespace LanriNor.Mobile.Client.Starter.Application.Data;


[JsonConverter(typeof(JsonStringEnumConverter))]
public enum ServerStatusEnum
{
    Checking,
    Starting,
    Running,
    Stopping,
    Stopped
}
