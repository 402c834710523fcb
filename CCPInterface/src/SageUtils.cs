using System;

namespace CCPInterface
{
	/// <summary>
	/// Conversions of the values in Sage's answers.
	/// </summary>
	internal static class SageUtils
	{
		/// <summary>
		/// Sage's payment type name to the card type, ignoring case; an unknown name gives NOTSET.
		/// </summary>
		internal static enmChargeAccountType GetChargeMethodTypeID(string sPaymentTypeID)
		{
			switch ((sPaymentTypeID ?? "").ToUpper())
			{
				case "VISA": return enmChargeAccountType.VISA;
				case "MASTERCARD": return enmChargeAccountType.MASTERCARD;
				case "AMEX": return enmChargeAccountType.AMERICANEXPRESS;
				case "DISCOVER": return enmChargeAccountType.DISCOVER;
				case "DINERS": return enmChargeAccountType.DINERSCLUB;
				case "JCB": return enmChargeAccountType.JCB;
				default: return enmChargeAccountType.NOTSET;
			}
		}

		/// <summary>
		/// A gateway code as a number; a code that is not a whole number gives 99, the generic
		/// failure code, so it never reads as success.
		/// </summary>
		internal static int GetIntFromString(string sValue)
		{
			int iValue;
			return int.TryParse(sValue, out iValue) ? iValue : 99;
		}

		/// <summary>
		/// Null as "".
		/// </summary>
		internal static string StringNZ(string sValue)
		{
			return sValue ?? "";
		}
	}
}
