/*
 * Holds the result for one miscellaneous-charge invoice: extra key/value pairs, a status pair and
 * the invoice object.
 */
using System;
using System.Collections.Generic;
using SolmeNo;

namespace PriviLix.GARBERO.ESNService
{
	[Serializable]
	public class MiscChargeInvoiceResponse
	{
		private List<KeyValuePair<string, string>> _additionalparameters;
		private string _status = string.Empty;
		private string _statusDescription = string.Empty;
		/// <summary>
		/// Starts as null, so a response with only a status carries no invoice object.
		/// </summary>
		private ESN_ARInvoice_Misc _miscChargeInvoice;

		public List<KeyValuePair<string, string>> AdditionalParameters { get { return _additionalparameters; } set { _additionalparameters = value; } }
		
		public string Status { get { return _status; } set { _status = value; } }
		
		public string StatusDescription { get { return _statusDescription; } set { _statusDescription = value; } }

		public ESN_ARInvoice_Misc MiscChargeInvoice { get { return _miscChargeInvoice; } set { _miscChargeInvoice = value; } }
	}
}
