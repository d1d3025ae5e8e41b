/*
 * Holds SQL Server connection settings: the server, two catalog names, the integrated security
 * flag, and nested user credentials.
 */
namespace LanriNor.Mobile.Client.Starter.Application.Data;

public record DatabaseSettings {

	public string Server { get; set; }

	public string Catalog { get; set; }

	public string WTCatalog { get; set; }

	public bool UseIntegratedSecurity { get; set; }

	public DbSqlServerAuthSettings Auth { get; set; }

	/// <summary>
	/// Integrated security is on by default, and Auth is created so it starts non-null.
	/// </summary>
	public DatabaseSettings() {
		Server = string.Empty;
		Catalog = "LanriNorWebApp_2025_1";
		WTCatalog = "WTData";
		UseIntegratedSecurity = true;
		Auth = new DbSqlServerAuthSettings();
	}

}
