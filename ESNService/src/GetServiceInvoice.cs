/*
 * Carries a service invoice result in serializable form: a named list of responses, each pairing
 * status text and optional extras with one service invoice object.
 */
using System;
using System.Collections.Generic;
using SolmeNo;

namespace PriviLix.GARBERO.ESNService
{
    [Serializable]
    public class ServiceInvoice : List<ServiceInvoiceResponse>
    { }
    
    [Serializable]
    public class ServiceInvoiceResponse
    {
        private List<KeyValuePair<string, string>> _additionalparameters;
        /// <summary>
        /// Single invoice reference that is null until a caller assigns it; the constructor creates
        /// no invoice.
        /// </summary>
        private ESN_ARInvoice_Service _serviceInvoice;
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
        public ESN_ARInvoice_Service ServiceInvoice
        {
            get { return _serviceInvoice; }
            set { _serviceInvoice = value; }
        }
        /// <summary>
        /// Leaves the invoice and extras null; only Status and StatusDescription start as empty
        /// strings.
        /// </summary>
        public ServiceInvoiceResponse()
        {
            Status = string.Empty;
            StatusDescription = string.Empty;
        }
    }
}
