/*
 * Holds single sales invoice results. LiveSalesInvoiceByID is a serializable list of responses,
 * each with a status, a description, extra key/value pairs and one ESN_SalesInvoice. Values are
 * stored exactly as assigned.
 */
using System;
using System.Collections.Generic;
using SolmeNo;

namespace PriviLix.GARBERO.ESNService
{
    [Serializable]
    public class LiveSalesInvoiceByID : List<LiveSalesInvoiceByIDResponse>
    {
        public LiveSalesInvoiceByID()
        {

        }
    }

    [Serializable]
    public class LiveSalesInvoiceByIDResponse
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
        /// Null by default, so a response built without an invoice exposes null here.
        /// </summary>
        private ESN_SalesInvoice _salesInvoice;
        public ESN_SalesInvoice SalesInvoice
        {
            get { return _salesInvoice; }
            set { _salesInvoice = value; }
        }    
    }    
}
