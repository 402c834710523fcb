/*
 * Holds an AR invoice header as auto-properties with no logic; strings start null, dates at
 * DateTime.MinValue and amounts at zero.
 */
using System;

namespace SolmeNo
{
    /// <summary>
    /// Header of an AR invoice: number, dates, bill-to and ship-to, totals and invoice messages.
    /// The sales, service, contract and misc invoices add their own lines.
    /// </summary>
    public class ESN_ARInvoice
    {
        /// <summary>
        /// InvoiceId is an int separate from the string InvoiceNumber; nothing here keeps them in
        /// step.
        /// </summary>
        public int InvoiceId { get; set; }
        public string InvoiceNumber { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Both dates are non-nullable, so an unset due date reads as DateTime.MinValue, and no
        /// check keeps DueDate on or after InvoiceDate.
        /// </summary>
        public DateTime InvoiceDate { get; set; }
        public DateTime DueDate { get; set; }
        public string Terms { get; set; }
        public string SalesRep { get; set; }
        public string PONumber { get; set; }
        public string Remarks { get; set; }
        public string InvoiceMessage1 { get; set; }
        public string InvoiceMessage2 { get; set; }
        public string InvoiceMessageBranch { get; set; }
        public string BillToNumber { get; set; }
        public string BillToName { get; set; }
        public string BillToAttn { get; set; }
        public string BillToAddress { get; set; }
        public string BillToCity { get; set; }
        public string BillToState { get; set; }
        public string BillToZip { get; set; }
        public string BillToCountry { get; set; }
        public string ShipToNumber { get; set; }
        public string ShipToName { get; set; }
        public string ShipToAttn { get; set; }
        public string ShipToAddress { get; set; }
        public string ShipToCity { get; set; }
        public string ShipToState { get; set; }
        public string ShipToZip { get; set; }
        public string ShipToCountry { get; set; }
        /// <summary>
        /// The six amounts are set independently; the class derives none of them, so Total and Due
        /// hold only what a caller assigns.
        /// </summary>
        public decimal SubTotal { get; set; }
        public decimal Discount { get; set; }
        public decimal Freight { get; set; }
        public decimal Tax { get; set; }
        public decimal Total { get; set; }
        public decimal Due { get; set; }
    }
}
