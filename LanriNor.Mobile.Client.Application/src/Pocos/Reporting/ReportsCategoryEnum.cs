/*
 * Enumerates seven report categories, from parts and assemblies through stock to admin.
 */
namespace LanriNor.Mobile.Client.Application.Pocos.Reporting;

public enum ReportsCategoryEnum
{
    Part,
    Assembly,
    ToolList,
    Stock,
    Process,
    NCFolders,
    Admin
  
}
