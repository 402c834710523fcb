/*
 * The card processing contract. Each ProcessCard overload adds one optional trailing argument,
 * first optORIGID, then optLoadFromClass, then optCustomer. Every overload takes the caller's
 * SqlConnection and returns a bool. GetCoCCAccount returns an ICCObject.
 */
namespace DG.Utils.LBI
{
	using System.Data.SqlClient;

	/// <summary>
	/// Summary description for ICCProcesssor.
	/// </summary>
	public interface ICCProcessor
	{
		bool ProcessCard(ICCObject ChargeAccount, SqlConnection con, string TransType, double Amount, string CompanyID);
		bool ProcessCard(ICCObject ChargeAccount, SqlConnection con, string TransType, double Amount, string CompanyID, string optORIGID);
		bool ProcessCard(ICCObject ChargeAccount, SqlConnection con, string TransType, double Amount, string CompanyID, string optORIGID, bool optLoadFromClass);
		bool ProcessCard(ICCObject ChargeAccount, SqlConnection con, string TransType, double Amount, string CompanyID, string optORIGID, bool optLoadFromClass, string optCustomer);
		ICCObject GetCoCCAccount();
	}
}
