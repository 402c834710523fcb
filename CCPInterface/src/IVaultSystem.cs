using System.Data.SqlClient;

namespace CCPInterface
{
	/// <summary>
	/// One card vault (Element, ProPay, Sage, DGVault). A vault is built on a CCObject, which it
	/// reads the card and amount from and writes the results to; CCProcessor picks it by vault ID.
	/// </summary>
	internal interface IVaultSystem
	{
		void GetSettings(SqlConnection con, string sCompanyID);
		bool ShowSettings(SqlConnection con, string sCompanyID);

		bool EnterCard();
		bool InitialDataTransfer(string sData);
		bool DeleteCard();
		bool GetCardData();
		void ShowFullCardNumber();

		bool ProcessCardByPaymentAccountID();
		bool ProcessCardByTransactionID();
		bool ProcessCardNoAccount();
		bool AuthorizeCardByPaymentAccountID();
		bool AuthorizeCardNoAccount();

		bool CreditCardByTransactionID();
		bool CreditCardByPaymentAccountID();
		bool CreditCardNoAccount();
		bool ReverseCharge();
	}
}
