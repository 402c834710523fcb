/*
 * Holds the host, proxy and credential settings, the card or bank account fields and the result
 * fields such as PNREF and AuthorizationNumber. Every member is a read-write property except
 * ExpDateMMYY, which is read-only, so each implementation has to supply it from its own state.
 */
using System;
namespace DG.Utils.LBI
{
	/// <summary>
	/// Summary description for ICCObject.
	/// </summary>
	public interface ICCObject
	{
		int CustomerID { get; set;}
		string HostAddress { get; set;}
		string HostPortNumber { get; set;}
		String TransTimeout { get; set;}
		string User { get; set;}
		string Partner { get; set;}
		string Vendor { get; set;}
		string Password { get; set;}
		string ProxyAddress { get; set;}
		string ProxyPort { get; set;}
		string ProxyLogon { get; set;}
		string ProxyPassword { get; set;}
		string FullCardNumber { get; set;}
		string ExpDateMMYYYY { get; set;}
		string ExpDateMMYY { get; }
		string Address { get; set;}
		string Zip { get; set;}
		string ProcessingResults { get; set;}
		string NameOnAccount { get; set;}
		string PNREF { get; set;}
		bool DelayedAuthorization { get; set;}
		string SecurityCode { get; set;}
		string AuthorizationNumber { get; set;}
		int ChargeAccountTypeID { get; set;}
		string FullRoutingNumber { get; set;}
		string BankName { get; set;}
	}
}
