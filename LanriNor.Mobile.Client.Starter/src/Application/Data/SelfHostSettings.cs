/*
 * Configures self-hosting with an auto-start flag, bindings and certificate settings.
 */
namespace LanriNor.Mobile.Client.Starter.Application.Data;

public sealed record SelfHostSettings {

	public bool AutoStart { get; set; }
	
	public List<BindingSettings> Bindings { get; set; }

	public CertificateSettings CertificateSettings { get; set; }

	/// <summary>
	/// AutoStart is not set here, so it stays false.
	/// </summary>
	public SelfHostSettings() {
		Bindings = [];
		CertificateSettings = new CertificateSettings();
	}

}
