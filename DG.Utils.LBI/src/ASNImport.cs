/*
 * Builds an ASN import module from the named assembly's Import class.
 */
namespace DG.Utils.LBI
{
	public static class ASNImport
	{
		
		public static IASNImport  GetASNImportMod(string sASNImportMod)
		{
			return (IASNImport)(AssemblyLoader.GetAssemblyObject(sASNImportMod, "Import"));
			
		}
	}

}
