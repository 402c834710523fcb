/*
 * Result types for an active-sales-quote-details lookup: ActiveSalesQuoteDetails is a list of
 * responses, each holding Status, StatusDescription, an AdditionalParameters list and an
 * ActiveSalesQuoteDetailsArray of detail items. The types only store values; the array starts as
 * an empty instance while AdditionalParameters starts null.
 */
using System;
using System.Collections.Generic;                                                                                                                                   

namespace PriviLix.GARBERO.ESNService
{
	/// <summary>
	/// Summary description for ActiveSalesQuoteDetailsCls.
	/// </summary>
	/// 
	/// Custom Type for ActiveSalesQuoteDetailsRequest
	/// 

	[Serializable]
	public class ActiveSalesQuoteDetails:System.Collections.Generic.List<ActiveSalesQuoteDetailsResponse>
	{
		public ActiveSalesQuoteDetails()
		{}
	}

	[Serializable]
	public class ActiveSalesQuoteDetailsResponse
	{
		
		#region " Operation "

		private List<KeyValuePair<string, string>> _additionalParameters;

		public List<KeyValuePair<String, String>> AdditionalParameters
		{
			get { return _additionalParameters; }
			set { _additionalParameters = value; }
		}


		private string _status = string.Empty;
		public string Status
		{
			get { return _status; }
			set { _status = value; }
		}

		private string _statusDescription = string.Empty;
		public string StatusDescription
		{
			get { return _statusDescription; }
			set { _statusDescription = value; }
		}

		/// <summary>
		/// Created with the response so callers can Add items directly; assigning null through the
		/// setter leaves every reader to null-check it.
		/// </summary>
		private ActiveSalesQuoteDetailsArray _activeSalesQuoteDetailsArray = new ActiveSalesQuoteDetailsArray();

		public ActiveSalesQuoteDetailsArray ActiveSalesQuoteDetailsArray
		{
			get { return _activeSalesQuoteDetailsArray; }
			set { _activeSalesQuoteDetailsArray = value; }
		}

		#endregion
	}

	[Serializable]
	public class ActiveSalesQuoteDetailsArray : System.Collections.Generic.List<ActiveSalesQuoteDetail>
	{
	}


}
