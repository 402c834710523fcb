/*
 * Describes one order line as ESN_SalesOrder uses it: the Create methods read its item, quantity,
 * equipment, price and bin fields. CreateSalesQuote may overwrite Price, and CreateSalesOrder
 * writes back CalculatedPrice, SalesOrderID, SalesOrderNumber and SODetailBinID.
 */
using System;

namespace SolmeNo
{
    public class ESN_SalesOrderItem
    {
        public int SalesOrderID { get; set; }
        public int SalesOrderNUmber { get; set; }
        public int ItemID { get; set; }
        public string LineNumber { get; set; }
        public string ItemNumber { get; set; }
        public string SalesOrderNumber { get; set; }
        public DateTime SalesOrderDate { get; set; }
        public string ItemDescription { get; set; }
        /// <summary>
        /// A double that is sent as an int, truncated toward zero; lines with zero quantity are
        /// skipped.
        /// </summary>
        public double Quantity { get; set; }
        public double DisplayPrice { get; set; }
        public double DisplayAmount { get; set; }
        public double BackOrdered { get; set; }
        public double Canceled { get; set; }
        public double Picked { get; set; }
        public double Shipped { get; set; }
        public int EquipmentID { get; set; }
        public string EquipmentNumber { get; set; }
        public int ContractID { get; set; }
        public decimal Price { get; set; }
        public decimal CalculatedPrice { get; set; }
        public int DetailBinID { get; set; }
        public int SODetailBinID { get; set; }
        public string LineItemNotes { get; set; }
        /// <summary>
        /// priceOverride and CostOverride are read only when their matching flag is set.
        /// </summary>
        public decimal priceOverride { get; set; }
        public bool OverridePrice { get; set; }
        public decimal CostOverride { get; set; }
        public bool OverrideCost { get; set; }
        public string IsStocked { get; set; }
        public string SerialNumber { get; set; }
        public double Fulfilled { get; set; }
        public double Reversed { get; set; }

        /// <summary>
        /// Sets the seven string properties to empty strings, so ItemDescription and LineItemNotes
        /// are not null when sent; EquipmentNumber has no default and stays null unless set.
        /// </summary>
        public ESN_SalesOrderItem()
        {
            this.LineNumber = "";
            this.ItemNumber = "";
            this.SalesOrderNumber = "";
            this.ItemDescription = "";
            this.IsStocked = "";
            this.SerialNumber = "";
            this.LineItemNotes = "";
        }
    }
}
