using System;
using DG.Utils.LBI;

namespace CCPInterface
{
	/// <summary>
	/// The charge account handed to a vault: card or bank account data, the amount, and the
	/// results the vault writes back through SetResults.
	/// </summary>
	public class CCObject : ICCObject
	{
		public int CustomerID { get; set; }
		public string HostAddress { get; set; } = "";
		public string HostPortNumber { get; set; } = "";
		public string TransTimeout { get; set; } = "";
		public string User { get; set; } = "";
		public string Partner { get; set; } = "";
		public string Vendor { get; set; } = "";
		public string Password { get; set; } = "";
		public string ProxyAddress { get; set; } = "";
		public string ProxyPort { get; set; } = "";
		public string ProxyLogon { get; set; } = "";
		public string ProxyPassword { get; set; } = "";
		public string FullCardNumber { get; set; } = "";
		public string SecurityCode { get; set; } = "";
		public string FullRoutingNumber { get; set; } = "";
		public string BankName { get; set; } = "";
		public bool DelayedAuthorization { get; set; }

		public string CustomerName { get; set; } = "";
		public string NameOnAccount { get; set; } = "";
		public string FirstName { get; set; } = "";
		public string MiddleInitial { get; set; } = "";
		public string LastName { get; set; } = "";
		public string Address { get; set; } = "";
		public string City { get; set; } = "";
		public string State { get; set; } = "";
		public string Zip { get; set; } = "";
		public string Phone { get; set; } = "";

		public int ChargeAccountTypeID { get; set; }
		public bool IsACHType { get; set; }
		public DateTime ExpDate { get; set; }
		public string PaymentAccountID { get; set; } = "";
		public string MaskedCardNumber { get; set; } = "";

		public double Amount { get; set; }
		public string ReferenceNumber { get; set; } = "";
		public bool RecurringTransaction { get; set; }
		public bool DisableDupCheck { get; set; }
		/// <summary>
		/// Vault-specific data for the next call, such as ElementAdditionalData.
		/// </summary>
		public object Tag { get; set; }

		public string TransactionNumber { get; set; } = "";
		public string AuthorizationNumber { get; set; } = "";
		public int ResultCode { get; set; }
		public string ProcessingResults { get; set; } = "";

		/// <summary>
		/// The gateway's transaction reference, the same value as TransactionNumber.
		/// </summary>
		public string PNREF
		{
			get { return TransactionNumber; }
			set { TransactionNumber = value; }
		}

		public string ExpDateMMYYYY
		{
			get { return ExpDate.ToString("MMyyyy"); }
			set { ExpDate = new DateTime(Convert.ToInt32(value.Substring(2, 4)), Convert.ToInt32(value.Substring(0, 2)), 1); }
		}

		public string ExpDateMMYY
		{
			get { return ExpDate.ToString("MMyy"); }
		}

		/// <summary>
		/// Records a vault's answer: 0 is success, any other code a failure.
		/// </summary>
		public void SetResults(int iResultCode, string sMessage)
		{
			ResultCode = iResultCode;
			ProcessingResults = sMessage;
		}
	}
}
