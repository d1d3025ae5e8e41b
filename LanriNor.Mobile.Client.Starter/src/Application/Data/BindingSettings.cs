/*
 * Holds a listener binding, with an address defaulting to "*", a port defaulting to 20261 and a
 * schema; the IIS variant adds an optional host header and certificate settings.
 */
namespace LanriNor.Mobile.Client.Starter.Application.Data;

public class BindingSettings
{
    public string IP { get; set; } = "*";

    public int Port { get; set; } = 20261;

    public SchemaType Schema { get; set; }
}

public class IISBindingSettings : BindingSettings
{
    public string? HostHeader { get; set; }

    public CertificateSettings CertificateSettings { get; set; } = new();
}
