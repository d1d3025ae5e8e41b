/*
 * Names the URL schemes a server address can use: http or https.
 */
namespace LanriNor.Mobile.Client.Starter.Application.Data;

public enum SchemaType {
    http,
    https
}
