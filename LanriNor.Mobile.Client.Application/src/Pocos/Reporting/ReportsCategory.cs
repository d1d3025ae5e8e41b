/*
 * Maps each report category to a display name with a numeric prefix; the prefixes do not follow
 * the case order, for example NCFolders is 4 and Stock is 6.
 */
using System;

namespace LanriNor.Mobile.Client.Application.Pocos.Reporting;

public static class ReportsCategory
{
	public static string GetCategoryName(ReportsCategoryTypes category)
	{
		// Any value not listed throws NotImplementedException.
		return category switch
		{
			ReportsCategoryTypes.Part => "1-Parts",
			ReportsCategoryTypes.Assembly => "2-Tools",
			ReportsCategoryTypes.ToolList => "3-ToolLists",
			ReportsCategoryTypes.Stock => "6-Stock",
			ReportsCategoryTypes.Process => "5-Process",
			ReportsCategoryTypes.NCFolders => "4-NCFolders",
			ReportsCategoryTypes.Admin => "8-Admin",
			_ => throw new NotImplementedException(),
		};
	}
}
