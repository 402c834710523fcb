/*
 * These are the contracts for export modules. ExportMod creates the Config and Export classes.
 * ExportPONoUI hands back its text through the ref parameter, and IPOExportResumable resumes one
 * pending PO export or all of them.
 */
namespace DG.Utils.LBI
{
	
	public interface IExportModConfig
	{
		void ConfigureModule(string sConnectString, int iExportModuleID );
	}

	public interface IExportModExport
	{
		void Init( string sConnectString , string eaConnectString, int iExportModuleID);
		
		bool ExportPONoUI( int iPOID, ref string sResult );

		bool ExportPO(string sConnectString, int iExportModuleID, int iPOID );
	}

	public interface IPOExportResumable
	{
		void ResumePendingExport(string sConnectString, int iExportModuleID, int iPOID);
		void ResumeAllPendingExports(string sConnectString, int iExportModuleID);
	}
}
