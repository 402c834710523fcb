using System;

namespace PriviLix.GARBERO.ESNService
{
    /// <summary>
    /// The public property names begin with an underscore, and those names are what serializers
    /// that use properties emit, so renaming them changes the output.
    /// </summary>
    [Serializable]
   public class customerInvoiceList
    {
        /// <summary>
        /// String — Unique Invoice Identifier in GARBERO
        /// </summary>
        private string _internalInvoiceNumber = string.Empty;
        /// <summary>
        /// Free text with no check against a fixed set of types.
        /// </summary>
        private string _invoiceType = string.Empty;
        /// <summary>
        /// Date of Invoice
        /// </summary>
        private string _invoiceDate = string.Empty;
        /// <summary>
        /// Identifier the Customer on the Invoice
        /// </summary>
        private string _customerNumber = string.Empty;

        /// <summary>
        /// String — Unique Invoice Identifier in GARBERO
        /// </summary>        
        public string _InternalInvoiceNumber { get { return _internalInvoiceNumber; } set { _internalInvoiceNumber = value; } }

        /// <summary>
        /// Starts empty, so an unset type reads as an empty string, not null.
        /// </summary>
        public string _InvoiceType { get { return _invoiceType; } set { _invoiceType = value; } }

        /// <summary>
        /// Date of Invoice
        /// </summary>        
        public string _InvoiceDate { get { return _invoiceDate; } set { _invoiceDate = value; } }
        
        /// <summary>
        /// Identifier the Customer on the Invoice
        /// </summary>
        public string _CustomerNumber { get { return _customerNumber; } set { _customerNumber = value; } }
    }
}
