using System.Data.SqlClient;
using System.Windows.Forms;
using DG.Utils.LBI;

namespace CCPInterface
{
	/// <summary>
	/// Entry of the plug-in: runs a charge on the card vault chosen by VaultID, with that vault's
	/// settings for the company, and opens the vault's settings dialog.
	/// </summary>
	public class CCProcessor : ICCProcessor, ICCProcessorOptions
	{
		/// <summary>
		/// Bank account values of CCObject.ChargeAccountTypeID.
		/// </summary>
		public enum ChargeAccountType
		{
			Checking = enmChargeAccountType.CheckingAccount,
			Savings = enmChargeAccountType.SavingsAccount
		}

		internal const int DGVAULT_VAULT_ID = 99;
		internal const int ELEMENT_VAULT_ID = 1;
		internal const int PROPAY_VAULT_ID = 5;
		internal const int SAGE_VAULT_ID = 6;

		/// <summary>
		/// The company's card vault, set by the host before ProcessCard or ShowOptions.
		/// </summary>
		public int VaultID { get; set; }

		internal IVaultSystem GetVault(ref CCObject oCC, ref IWin32Window frm)
		{
			switch (VaultID)
			{
				case DGVAULT_VAULT_ID: return new DGVault(ref oCC, ref frm);
				case ELEMENT_VAULT_ID: return new Element(ref oCC, ref frm);
				case PROPAY_VAULT_ID: return new ProPay(ref oCC, ref frm);
				case SAGE_VAULT_ID: return new Sage(ref oCC, ref frm);
				default: return null;
			}
		}

		public bool ProcessCard(ICCObject ChargeAccount, SqlConnection con, string TransType, double Amount, string CompanyID)
		{
			return ProcessCard(ChargeAccount, con, TransType, Amount, CompanyID, "", false, "");
		}

		public bool ProcessCard(ICCObject ChargeAccount, SqlConnection con, string TransType, double Amount, string CompanyID, string optORIGID)
		{
			return ProcessCard(ChargeAccount, con, TransType, Amount, CompanyID, optORIGID, false, "");
		}

		public bool ProcessCard(ICCObject ChargeAccount, SqlConnection con, string TransType, double Amount, string CompanyID, string optORIGID, bool optLoadFromClass)
		{
			return ProcessCard(ChargeAccount, con, TransType, Amount, CompanyID, optORIGID, optLoadFromClass, "");
		}

		/// <summary>
		/// TransType is S (sale), A (authorization), D (capture of the authorization optORIGID),
		/// C (credit: of the transaction optORIGID, else to the stored account, else a new card)
		/// or V (void of optORIGID). Sales and authorizations use the stored account when
		/// PaymentAccountID is set and the vault's own entry screen otherwise.
		/// </summary>
		public bool ProcessCard(ICCObject ChargeAccount, SqlConnection con, string TransType, double Amount, string CompanyID, string optORIGID, bool optLoadFromClass, string optCustomer)
		{
			CCObject oCC = (CCObject)ChargeAccount;
			IWin32Window frm = null;
			oCC.Amount = Amount;
			if (!string.IsNullOrEmpty(optORIGID)) oCC.TransactionNumber = optORIGID;
			if (!string.IsNullOrEmpty(optCustomer)) oCC.CustomerName = optCustomer;

			IVaultSystem oVault = GetVault(ref oCC, ref frm);
			if (oVault == null)
			{
				oCC.SetResults(99, "No card vault is set up with ID " + VaultID + ".");
				return false;
			}
			oVault.GetSettings(con, CompanyID);

			bool bAccount = oCC.PaymentAccountID.Length > 0;
			switch ((TransType ?? "").ToUpper())
			{
				case "S": return bAccount ? oVault.ProcessCardByPaymentAccountID() : oVault.ProcessCardNoAccount();
				case "A": return bAccount ? oVault.AuthorizeCardByPaymentAccountID() : oVault.AuthorizeCardNoAccount();
				case "D": return oVault.ProcessCardByTransactionID();
				case "C":
					if (!string.IsNullOrEmpty(optORIGID)) return oVault.CreditCardByTransactionID();
					return bAccount ? oVault.CreditCardByPaymentAccountID() : oVault.CreditCardNoAccount();
				case "V": return oVault.ReverseCharge();
				default:
					oCC.SetResults(99, "Unknown transaction type " + TransType + ".");
					return false;
			}
		}

		/// <summary>
		/// A new, empty charge account for the host to fill and hand to ProcessCard.
		/// </summary>
		public ICCObject GetCoCCAccount()
		{
			return new CCObject();
		}

		public void ShowOptions(SqlConnection con, object frmParentForm, string sCompanyID)
		{
			CCObject oCC = new CCObject();
			IWin32Window frm = frmParentForm as IWin32Window;
			IVaultSystem oVault = GetVault(ref oCC, ref frm);
			if (oVault == null)
			{
				MessageBox.Show(frm, "No card vault is set up with ID " + VaultID + ".", "CCPInterface");
				return;
			}
			oVault.ShowSettings(con, sCompanyID);
		}
	}
}
