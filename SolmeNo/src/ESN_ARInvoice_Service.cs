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

    /// <summary>
    /// The service call billed on a service invoice, with its charges and location.
    /// </summary>
    public class ESN_ARInvoice_Service_Detail
    {
        public string CallNumber { get; set; }
        public string EquipmentNumber { get; set; }
        public string SerialNumber { get; set; }
        public string Make { get; set; }
        public string Model { get; set; }
        public string CallDescription { get; set; }
        public decimal LaborCharges { get; set; }
        public decimal TravelCharges { get; set; }
        public decimal MaterialCharges { get; set; }
        public decimal OtherCharges { get; set; }
        public decimal TotalCharges { get; set; }
        public DateTime ServiceDate { get; set; }
        public string ContractNumber { get; set; }
        public string Remarks { get; set; }
        public string LocationCustomerName { get; set; }
        public string LocationAddress { get; set; }
        public string LocationCity { get; set; }
        public string LocationState { get; set; }
        public string LocationZip { get; set; }
        public string LocationCountry { get; set; }
        public string PONumber { get; set; }
        public string ContactName { get; set; }
        public string ContactPhone { get; set; }
        public string ContactFax { get; set; }
        public string Caller { get; set; }
    }
}
