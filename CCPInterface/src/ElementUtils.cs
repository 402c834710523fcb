using System;
using System.Text;

namespace CCPInterface
{
	/// <summary>
	/// Mappings between Element's card and account names and enmChargeAccountType.
	/// </summary>
	internal static class ElementUtils
	{
		private static readonly string[] CARD_LOGOS = { "", "Visa", "Mastercard", "Amex", "Discover", "DinersClub", "", "", "JCB" };

		/// <summary>
		/// The digits of a phone number, as Element takes them; "(555) 123-4567" gives "5551234567".
		/// </summary>
		internal static string FormatPhone(string sPhone)
		{
			StringBuilder sb = new StringBuilder();
			foreach (char c in sPhone ?? "")
			{
				if (c >= '0' && c <= '9') sb.Append(c);
			}
			return sb.ToString();
		}

		/// <summary>
		/// Card logo as Element names it (for example "Visa") to the card type, ignoring case;
		/// an unknown logo gives NOTSET.
		/// </summary>
		internal static enmChargeAccountType GetChargeMethodTypeID(string sCardLogo)
		{
			for (int i = 1; i < CARD_LOGOS.Length; i++)
			{
				if (CARD_LOGOS[i].Length > 0 && string.Equals(CARD_LOGOS[i], sCardLogo, StringComparison.OrdinalIgnoreCase))
				{
					return (enmChargeAccountType)i;
				}
			}
			return enmChargeAccountType.NOTSET;
		}

		/// <summary>
		/// The card type to Element's card logo; types without a logo give "".
		/// </summary>
		internal static string GetChargeMethodTypeName(enmChargeAccountType t)
		{
			int i = (int)t;
			return (i > 0 && i < CARD_LOGOS.Length) ? CARD_LOGOS[i] : "";
		}

		/// <summary>
		/// An account type and brand from Element's query data to ChargeAccountTypeID: a checking
		/// or savings account gives 6 or 7, a card its brand's type.
		/// </summary>
		internal static int GetPaymentAccountTypeID(string sPaymentAccountType, string sBrand)
		{
			if (string.Equals(sPaymentAccountType, "Checking", StringComparison.OrdinalIgnoreCase)) return (int)enmChargeAccountType.CheckingAccount;
			if (string.Equals(sPaymentAccountType, "Savings", StringComparison.OrdinalIgnoreCase)) return (int)enmChargeAccountType.SavingsAccount;
			return (int)GetChargeMethodTypeID(sBrand);
		}

		/// <summary>
		/// One line for the CCPInterface event log about an Element call.
		/// </summary>
		internal static string GetEventLogMessage(string sOperation, string sResponseCode, string sTransactionID, string sServicesID)
		{
			return "Element " + sOperation + ": ExpressResponseCode=" + sResponseCode + ", TransactionID=" + sTransactionID + ", ServicesID=" + sServicesID;
		}
	}

	/// <summary>
	/// Element's reference and ticket numbers for the next call, carried in CCObject.Tag.
	/// </summary>
	public class ElementAdditionalData
	{
		public string ReferenceNumber { get; set; }
		public string TicketNumber { get; set; }

		public ElementAdditionalData(string sReferenceNumber, string sTicketNumber)
		{
			ReferenceNumber = sReferenceNumber;
			TicketNumber = sTicketNumber;
		}
	}
}
