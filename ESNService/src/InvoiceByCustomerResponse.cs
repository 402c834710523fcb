/*
 * Holds a customer invoice query result: extra key/value pairs, a status pair, a record count and
 * the invoice list.
 */
using System;
using System.Collections.Generic;
using SolmeNo;

namespace PriviLix.GARBERO.ESNService
{
     [Serializable]
    public class InvoiceByCustomerResponse
    {
        private List<KeyValuePair<string, string>> _additionalparameters;
        private string _status = string.Empty;
        private string _statusDescription = string.Empty;
        /// <summary>
        /// Set by the caller and never derived from the invoice list, so it can differ from
        /// InvoiceListByCustomer.Count.
        /// </summary>
        private int _recordCount;
        /// <summary>
        /// Starts as null, as do the key/value pairs, so readers must check for null before
        /// iterating.
        /// </summary>
        private List<ESN_InvoiceListByCustomer> _invoiceListByCustomer;

        public List<KeyValuePair<string, string>> AdditionalParameters { get { return _additionalparameters; } set { _additionalparameters = value; } }
        
        public int RecordCount { get { return _recordCount; } set { _recordCount = value; } }
        
        public string Status { get { return _status; } set { _status = value; } }
        
        public string StatusDescription { get { return _statusDescription; } set { _statusDescription = value; } }

        public List<ESN_InvoiceListByCustomer> InvoiceListByCustomer { get { return _invoiceListByCustomer; } set { _invoiceListByCustomer = value; } }
    }
}
