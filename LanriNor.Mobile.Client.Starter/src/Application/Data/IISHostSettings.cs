/*
 * Describes an IIS site: its name, its binding list, whether existing bindings are reset, and an
 * account with password.
 */
namespace LanriNor.Mobile.Client.Starter.Application.Data;

public sealed record IISHostSettings {

	public string SiteName { get; set; }

	public bool ResetBindings { get; set; }

	public List<IISBindingSettings> Bindings { get; set; }

	public string Account { get; set; }

	public string Password { get; set; }

	/// <summary>
	/// Bindings starts as an empty list rather than null.
	/// </summary>
	public IISHostSettings() {
		SiteName = "LanriNorWebApp_2025_1";
		ResetBindings = true;
		Bindings = [];
		Account = string.Empty;
		Password = string.Empty;
	}

}
