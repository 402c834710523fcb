/*
 * Describes one invoice row in a customer's invoice list, with its dates, amounts and any
 * scheduled payment.
 */
using System;
using DG.EA.BL;

namespace SolmeNo
{
    public class ESN_InvoiceListByCustomer
    {
        public int InvoiceId { get; set; }
        public string InvoiceNumber { get; set; }
        public string InvoiceType { get; set; }
        public DateTime InvoiceDate { get; set; }
        public string CustomerNumber { get; set; }
        public string BillToNumber { get; set; }
        public string ShipToNumber { get; set; }
        public DateTime DueDate { get; set; }
        public decimal Total { get; set; }
        public decimal Due { get; set; }
        /// <summary>
        /// Nullable, so an invoice with no scheduled payment can carry no date.
        /// </summary>
        public DateTime? ScheduledDate { get; set; }
        public decimal ScheduledPaymentAmount { get; set; }
    }
}
