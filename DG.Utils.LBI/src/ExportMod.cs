/*
 * Builds an export module's Config and Export objects from the named assembly. Each result is null
 * if that class is absent.
 */
namespace DG.Utils.LBI
{
	public static class ExportMod
	{
		
		public static IExportModConfig  GetExportModConfig(string sExportMod)
		{
			return (IExportModConfig)(AssemblyLoader.GetAssemblyObject(sExportMod, "Config"));
			
		}

		public static IExportModExport GetExportModExport(string sExportMod)
		{
			return (IExportModExport)(AssemblyLoader.GetAssemblyObject(sExportMod, "Export"));

		}
	}

}
