using System;
using System.Collections.Generic;


namespace SolmeNo
{
    /// <summary>
    ///  / An ESN_ARInvoice_Service object holds Constructor properties specific to service bill invoices. 
    /// Service invoices are for when a service is performed with an associated work order.
    /// </summary>
    public class ESN_ARInvoice_Service: ESN_ARInvoice
    {
        /// <summary>
        /// The Work Order Number associated with this Invoice.
        /// </summary>
        public string WorkOrderNumber { get; set; }
        /// <summary>
        /// The Date of the Work Order.
        /// </summary>
        public DateTime WorkOrderDate { get; set; }
        /// <summary>
        /// Line Item details for the invoice.
        /// The ESN_ARInvoice_Service_Detail contains line item level state and property information.
        /// </summary>
        public List<ESN_ARInvoice_Service_Detail> Details { get; set; }
    }
}
