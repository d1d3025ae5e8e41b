/*
 * Fixed GUID identifiers for the dashboard categories (tool, CNC archive, process manager,
 * logistics, admin) and for the entries inside each. Every value is parsed once during type
 * initialization and exposed as a static readonly field, since a Guid cannot be a compile-time
 * constant. Callers compare against these fields instead of repeating the literals. These are
 * identifiers, so changing a value means any data holding the old value no longer matches.
 */
namespace LanriNor.Mobile.Shared.Domain.Models;

public static class KnownDashboardTypes
{
	/// <summary>
	/// Category identifiers; each group below uses its category's name as the field prefix.
	/// </summary>
	public static readonly Guid Guid_Category_Tool = Guid.Parse("4105fdf2-e27f-4fc0-9291-15e58b0c56c5");
	public static readonly Guid Guid_Category_CncArchive = Guid.Parse("8ecca297-7aba-49d6-8e15-cd2c46ec04ab");
	public static readonly Guid Guid_Category_ProcessManager = Guid.Parse("115227e9-c9de-4cb6-aaa0-bb1ec4af27cd");
	public static readonly Guid Guid_Category_Logistics = Guid.Parse("a7558cb1-10e9-4edc-8cb7-44e0a7a34692");
	public static readonly Guid Guid_Category_Admin = Guid.Parse("29ded1f1-aa26-4e68-8da0-ad74a8212b59");

	/// <summary>
	/// Entries of the tool category.
	/// </summary>
	public static readonly Guid Guid_Tool_Components = Guid.Parse("d7a48bbf-25b9-4713-b8e6-fb0b16af1639");
	public static readonly Guid Guid_Tool_ToolAssemblies = Guid.Parse("950d9698-44b6-44ac-9f81-e3edd6a57592");
	public static readonly Guid Guid_Tool_ToolLists = Guid.Parse("c2e2e822-5039-4a22-9509-9ae160a67e7c");

	/// <summary>
	/// The only entry of the CNC archive category.
	/// </summary>
	public static readonly Guid Guid_CncArchive_NcFolders = Guid.Parse("a1019b65-30f6-43c7-8543-8442e12f1e7b");

	/// <summary>
	/// Entries of the process manager category.
	/// </summary>
	public static readonly Guid Guid_ProcessManager_Jobs = Guid.Parse("c7843262-bd6d-42f6-b52a-f1d6889e1ac5");
	public static readonly Guid Guid_ProcessManager_Duplicates = Guid.Parse("f48e7d28-f937-47fd-a30f-63b4a6f67cbf");
	public static readonly Guid Guid_ProcessManager_DuploTransfers = Guid.Parse("02e807e7-0686-43dc-a713-7ffd1e9d5c76");
	public static readonly Guid Guid_ProcessManager_TextId = Guid.Parse("2683e2ab-6fe7-44f4-a236-d7e94977340e");

	/// <summary>
	/// Entries of the logistics category.
	/// </summary>
	public static readonly Guid Guid_Logistics_ToolRequestor = Guid.Parse("72c08bb7-c075-4e82-a18d-af9ca61c7263");
	/// <summary>
	/// This value differs from Guid_ProcessManager_Jobs in only a few characters; compare it by
	/// field, never by eye.
	/// </summary>
	public static readonly Guid Guid_Logistics_SmartBooker = Guid.Parse("c4873262-bd6d-42f6-b52a-f1d6889e1ac7");
	public static readonly Guid Guid_Logistics_ErrorBookings = Guid.Parse("d2f136fb-3aca-4b29-b2a2-ca4dc7a3104a");
	public static readonly Guid Guid_Logistics_BookingAnalysis = Guid.Parse("4389b6f1-7f20-4f69-b21c-c22ea18de0fb");
	public static readonly Guid Guid_Logistics_Transactions = Guid.Parse("baeb4b5a-acfb-47cf-afe4-08736270929b");
	public static readonly Guid Guid_Logistics_Settings = Guid.Parse("98665305-6544-4645-9168-14c5b6cac9c1");
	public static readonly Guid Guid_Logistics_NewRequests = Guid.Parse("9e422ffa-3aff-4f2f-a550-a1ddfeb37dab");

	/// <summary>
	/// Entries of the admin category, covering rights, dashboard management and settings.
	/// </summary>
	public static readonly Guid Guid_Admin_Manage_Rights = Guid.Parse("c9262a92-7cb4-4abb-9128-3db89f03650a");
	public static readonly Guid Guid_Admin_Manage_Dashboard = Guid.Parse("70d2972b-fa19-4748-ad74-b45c646c62c0");
	public static readonly Guid Guid_Admin_Settings = Guid.Parse("f6008ca4-5d9d-41f0-acd9-aee922e515fa");
}
