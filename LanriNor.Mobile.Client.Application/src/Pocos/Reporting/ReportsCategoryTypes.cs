/*
 * Enumerates seven report categories; values follow declaration order, starting at zero.
 */
namespace LanriNor.Mobile.Client.Application.Pocos.Reporting;

public enum ReportsCategoryTypes
{
   Part,
   Assembly,
   ToolList,
   Stock,
   Process,
   NCFolders,
   Admin
}
