/*
 * Data holders for sales invoices: ESN_ARInvoice_Sales extends ESN_ARInvoice with a list of detail
 * lines, and each ESN_ARInvoice_Sales_Detail is a plain property bag with no logic or validation.
 */
using System.Collections.Generic;

namespace SolmeNo
{
    /// <summary>
    /// Sales invoice whose lines live in SalesDetails; the list starts null.
    /// </summary>
    public class ESN_ARInvoice_Sales :ESN_ARInvoice
    {
        
        /// <summary>
        /// Callers must assign a list before adding lines, since nothing here creates one.
        /// </summary>
        public List<ESN_ARInvoice_Sales_Detail> SalesDetails { get; set; }

    }

    /// <summary>
    /// One line of a sales invoice.
    /// </summary>
    public class ESN_ARInvoice_Sales_Detail
    {
        public string ShipToContact { get; set; }
        public string ItemNumber { get; set; }
        public string ItemDescription { get; set; }
        public string SerialNumber { get; set; }
        public string EquipmentNumber { get; set; }
        /// <summary>
        /// Quantities are double while the money fields below are decimal.
        /// </summary>
        public double ShipQty { get; set; }
        public double OrderQty { get; set; }
        public double BackOrderQty { get; set; }
        public string UnitOfMeasure { get; set; }
        public decimal Price { get; set; }
        public decimal Discount { get; set; }
        /// <summary>
        /// Amount is stored as set; nothing here derives it from Price, Discount or ShipQty.
        /// </summary>
        public decimal Amount { get; set; }
        public string ItemDetailRemarks { get; set; }
        public string ContractNumber { get; set; }
        public string Make { get; set; }
        public string Model { get; set; }
        public string Location { get; set; }
        public string SONumber { get; set; }
        public string ShipMethod { get; set; }
    }
}
