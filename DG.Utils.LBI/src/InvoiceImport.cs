/*
 * Builds an invoice import module from the named assembly's Import class.
 */
namespace DG.Utils.LBI
{
	public static class InvoiceImport
	{
		
		public static IInvoiceImport  GetInvoiceImportMod(string sInvoiceImportMod)
		{
			return (IInvoiceImport)(AssemblyLoader.GetAssemblyObject(sInvoiceImportMod, "Import"));
			
		}
	}

}
