/*
 * Reads and updates vendor-specific item data in ICItemVendors. GetItemVendor loads a row by
 * numeric item and vendor IDs. UpdateItemVendorCost instead matches on the item number and vendor
 * number by joining ICItems and APVendors. Both close their results on every path.
 */
using System;
using DG.DB;
using SolmeNo.Resources;

namespace SolmeNo {
    public class ESN_ItemVendor {

        public int ItemID { get; set; }
        public string ItemNumber { get; set; }
        public int VendorID { get; set; }
        public string VendorNumber { get; set; }
        public string MfgNumber { get; set; }
        public string PurchaseUnitOfMeasure { get; set; }
        public decimal ConvFactor { get; set; }
        public decimal MinOrder { get; set; }
        public int LeadTime { get; set; }
        public decimal Cost { get; set; }
        public bool Preferred { get; set; }

        /// <summary>
        /// Returns null when no row matches. Only ItemID, VendorID, MfgNumber,
        /// PurchaseUnitOfMeasure, ConvFactor, Cost and Preferred are filled; ItemNumber,
        /// VendorNumber, MinOrder and LeadTime keep their defaults. ConvFactor and Cost are read as
        /// double and cast to decimal.
        /// </summary>
        public static ESN_ItemVendor GetItemVendor(int itemID, int vendorID) {
            SQLString sql = new SQLString("SELECT MfgNumber, PurchaseUM, ConvFactor, Cost, Preferred FROM ICItemVendors WHERE ItemID = [@ItemID] AND VendorID = [@VendorID] ");
            sql.addInt("@ItemID", itemID);
            sql.addInt("@VendorID", vendorID);
            Results rs;
            if (Connection.ExecuteSQLStringWithRs(sql, out rs) && rs.HasMoreRecords()) {
                ESN_ItemVendor itemVendorResult = new ESN_ItemVendor();
                itemVendorResult.ItemID = itemID;
                itemVendorResult.VendorID = vendorID;
                itemVendorResult.MfgNumber = rs.FieldValueString("MfgNumber");
                itemVendorResult.PurchaseUnitOfMeasure = rs.FieldValueString("PurchaseUM");
                itemVendorResult.ConvFactor = (decimal)rs.FieldValueDouble("ConvFactor");
                itemVendorResult.Cost = (decimal) rs.FieldValueDouble("Cost");
                itemVendorResult.Preferred = rs.FieldValueBool("Preferred");
                Connection.CloseResults(rs);
                return itemVendorResult;
            }
            Connection.CloseResults(rs);
            return null;
        }

        public UpdateItemVendorCostResponse UpdateItemVendorCost() {

            UpdateItemVendorCostResponse response = new UpdateItemVendorCostResponse();

            Int32 rowsUpdated = 0;

            try {
                SQLString sql = new SQLString(@"
                    UPDATE iv
	                    SET iv.Cost = [@Cost]
                    FROM
	                    ICItemVendors iv
	                    INNER JOIN ICItems i ON iv.ItemID = i.ItemID
	                    INNER JOIN APVendors v ON iv.VendorID = v.VendorID
                    WHERE i.Item = [@Item] AND v.VendorNumber = [@VendorNumber]

			        select @@ROWCOUNT [RowsUpdated]
                    ");
                sql.addDecimal("@Cost", this.Cost);
                sql.addString("@Item", this.ItemNumber);
                sql.addString("@VendorNumber", this.VendorNumber);

                Results rs;
                if (Connection.ExecuteSQLStringWithRs(sql, out rs) && rs.HasMoreRecords()) {
                    rowsUpdated = rs.FieldValueInt("RowsUpdated");
                }
                Connection.CloseResults(rs);

                response.IsSuccess = rowsUpdated > 0;
                response.ResponseMessage = response.IsSuccess ? ResStrings.ITEM_VENDOR_COST_UPDATED : ResErrors.NO_ITEM_VENDOR_RECORD_FOUND_TO_UPDATE;
            } catch (Exception e) {
                response.IsSuccess = false;
                response.ResponseMessage = e.Message;
            }                       

            return response;
            
        }

    }//ItemVendor
}
