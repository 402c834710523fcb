/*
 * Wraps one contract invoice per response in serializable form: a named list of responses, each
 * with status text, optional extras and a single invoice object rather than a list.
 */
using System;
using System.Collections.Generic;
using SolmeNo;

namespace PriviLix.GARBERO.ESNService
{
    [Serializable]
    public class ContractInvoice : List<ContractInvoiceResponse>
    { }

    [Serializable]
    public class ContractInvoiceResponse
    {
        private List<KeyValuePair<string, string>> _additionalparameters;
        /// <summary>
        /// Holds a single invoice reference and is null until assigned, since the constructor does
        /// not create one.
        /// </summary>
        private ESN_ARInvoice_Contract _contractInvoice;
        private string _status;
        private string _statusDescription;

        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            get
            {
                return _additionalparameters;
            }
            set
            {
                _additionalparameters = value;
            }
        }
        public string Status
        {
            get { return _status; }
            set { _status = value; }
        }
        public string StatusDescription
        {
            get { return _statusDescription; }
            set { _statusDescription = value; }
        }
        public ESN_ARInvoice_Contract ContractInvoice
        {
            get { return _contractInvoice; }
            set { _contractInvoice = value; }
        }
        /// <summary>
        /// Only the status strings are initialized; the invoice and extras remain null.
        /// </summary>
        public ContractInvoiceResponse()
        {
            Status = string.Empty;
            StatusDescription = string.Empty;
        }
    }
}
