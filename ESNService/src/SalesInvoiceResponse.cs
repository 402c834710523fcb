/*
 * Holds the result for one sales invoice: extra key/value pairs, a status with its description,
 * and the invoice object.
 */
using System;
using System.Collections.Generic;
using SolmeNo;

namespace PriviLix.GARBERO.ESNService
{
	[Serializable]
	public class SalesInvoiceResponse
	{
		private List<KeyValuePair<string, string>> _additionalparameters;
		private string _status = string.Empty;
		private string _statusDescription = string.Empty;
		/// <summary>
		/// Starts as null, so a response carrying only a status has no invoice.
		/// </summary>
		private ESN_ARInvoice_Sales _salesInvoice;

		public List<KeyValuePair<string, string>> AdditionalParameters { get { return _additionalparameters; } set { _additionalparameters = value; } }
		
		public string Status { get { return _status; } set { _status = value; } }
		
		public string StatusDescription { get { return _statusDescription; } set { _statusDescription = value; } }

		public ESN_ARInvoice_Sales SalesInvoice { get { return _salesInvoice; } set { _salesInvoice = value; } }
	}
}
