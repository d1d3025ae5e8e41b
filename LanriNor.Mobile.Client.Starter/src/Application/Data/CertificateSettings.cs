/*
 * Holds whether a self-signed certificate is used, plus an optional certificate thumbprint.
 */
using System.Text.Json.Serialization;

namespace LanriNor.Mobile.Client.Starter.Application.Data;

public sealed record CertificateSettings {

	public bool UseSelfSignedCertificate { get; set; }

	public string? Thumbprint { get; set; }

}
