/*
 * Holds the sales invoice shapes: a full invoice with its order data and detail lines, a shorter
 * summary invoice, and a list of summaries with a total count.
 */
using DG.EA.BL;
using System;
using System.Collections.Generic;
using QuaroVik;


namespace SolmeNo
{
    public class ESN_SalesInvoice : ESN_ARInvoice
    {
        public string CustomerNumber { get; set; }
        public string OrderNumber { get; set; }
        public string InvoiceStatusDescription { get; set; }
        public DateTime OrderDate { get; set; }
        public List<ESN_SalesInvoiceDetail> InvoiceLines { get; set; }

    }

    /// <summary>
    /// Adds SKU, description and free-form name and value pairs to the base sales line.
    /// </summary>
    public class ESN_SalesInvoiceDetail : ESN_ARInvoice_Sales_Detail
    {
        public string SKU { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// A list of pairs rather than a dictionary, so duplicate names are allowed and order is
        /// kept.
        /// </summary>
        public List<KeyValuePair<string, string>> AdditionalParameters { get; set; }

    }

    /// <summary>
    /// Summary form without order date or lines, used by ESN_SalesInvoicesList.
    /// </summary>
    public class ESN_SalesInvoices: ESN_ARInvoice
    {
        public string CustomerNumber { get; set; }
        public string OrderNumber { get; set; }
        public string InvoiceStatusDescription { get; set; }
    }

    public class ESN_SalesInvoicesList:List<ESN_SalesInvoices>
    {
    }

    public class ESN_SalesInvoicesResult
    {
        public ESN_SalesInvoicesList Invoices { get; set; }
        /// <summary>
        /// Kept apart from Invoices.Count, so it can differ from the number of invoices in the
        /// list.
        /// </summary>
        public int TotalInvoices { get; set; }
    }
}
