/*
 * Holds a SQL Server user name and password, both starting empty rather than null.
 */
namespace LanriNor.Mobile.Client.Starter.Application.Data;

public sealed record DbSqlServerAuthSettings {

	public string User { get; set; }

	public string Password { get; set; }

	public DbSqlServerAuthSettings() {
		User = string.Empty;
		Password = string.Empty;
	}

}
