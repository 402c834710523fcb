using System.Data.SqlClient;

namespace DG.Utils.LBI
{
	/// <summary>
	/// Summary description for CCProcessorOptions.
	/// </summary>
	public interface ICCProcessorOptions
	{
		/// <summary>
		/// The parent form is passed as object so this contract needs no UI library.
		/// </summary>
		void ShowOptions(SqlConnection con, object frmParentForm, string sCompanyID);

	}
}
