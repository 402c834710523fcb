/*
 * Holds sales invoice list results. LiveSalesInvoiceList is a serializable list of responses, each
 * with a status, a description, extra key/value pairs, a total count and an ESN_SalesInvoicesList
 * of invoices. Nothing fills or checks them here.
 */
using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    [Serializable]
    public class LiveSalesInvoiceList : List<LiveSalesInvoiceListResponse>
    {
        public LiveSalesInvoiceList()
        {

        }
    }

    [Serializable]
    public class LiveSalesInvoiceListResponse
    {
        private List<KeyValuePair<string, string>> _additionalparameters;

        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            get { return _additionalparameters; }
            set { _additionalparameters = value; }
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
        /// Stored separately from Invoices and defaults to 0; nothing keeps it equal to the number
        /// of invoices held.
        /// </summary>
        private int _totalInvoices = 0;
        public int TotalInvoices
        {
            get { return _totalInvoices; }
            set { _totalInvoices = value; }
        }

        private SolmeNo.ESN_SalesInvoicesList _invoices;
        public SolmeNo.ESN_SalesInvoicesList Invoices
        {
            get { return _invoices; }
            set { _invoices = value; }
        }         
    }    
}
