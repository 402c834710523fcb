/*
 * Looks up and records shipment packages through the DG.DB Connection helper. A parameterized SQL
 * join checks whether a tracking number already sits on a package of a given shipment. One stored
 * procedure lists shipments for a sales order or shipment number, mapping each row onto an
 * SOShipments object. Another procedure adds a package built from an SOShipments object and a user
 * ID. Both read methods hand their Results to Connection.CloseResults before returning. The class
 * keeps no fields, so the three calls share only the database.
 */
using System.Collections.Generic;
using DG.DB;

namespace SolmeNo
{
    /// <summary>
    /// Static-only holder; with no fields, its methods can be called in any order without affecting
    /// each other.
    /// </summary>
    public class ESN_Shipments
    {
        #region Public Static Functions

        /// <summary>
        /// Check if a Tracking Number is already in use.
        /// </summary>
        /// <param name="shipmentNumber"></param>
        /// <param name="trackingNumber"></param>
        /// <returns></returns>
        public static bool CheckDuplicateTracking(string shipmentNumber, string trackingNumber)
        {
            // Stays false and becomes the answer when no matching package row exists.
            bool result = false;
            // The join only counts the tracking number when it is on a package of the named
            // shipment. The same number on another shipment is not reported here.
            var strSql = new SQLString("SELECT sp.ShipmentID FROM SOShipmentPackages sp INNER JOIN SOShipments sh ON sp.ShipmentID = sh.ShipmentID WHERE sp.TrackingNumber = [@TrackingNumber] AND sh.ShipmentNumber = [@ShipmentNumber]");
            strSql.addString("@ShipmentNumber", shipmentNumber);
            strSql.addString("@TrackingNumber", trackingNumber);

            Results rs;
            // The && means HasMoreRecords is only asked once the query has executed. One row is
            // enough; the ShipmentID value itself is never read.
            if (Connection.ExecuteSQLStringWithRs(strSql, out rs) && rs.HasMoreRecords())
            {
                Connection.CloseResults(rs);
                return true;
            }

            // This close also runs when the query did not execute, so every path reaches
            // CloseResults before returning.
            Connection.CloseResults(rs);
            return result;
        }

        /// <summary>
        /// keyValue may be a sales order number or a shipment number; the procedure decides which
        /// rows match. The result holds one SOShipments per returned row, in procedure order, and
        /// is empty when nothing comes back.
        /// </summary>
        public static List<SOShipments> GetSoShipments(string keyValue)
        {
            var oShipmentList = new List<SOShipments>();
            var cmd = new Command();

            cmd.SetProcedure("_jaldetix.JALDETIX_GetShipments");
            cmd.AddString("@vs_SONumberOrShipmentNumber", keyValue);

            Results rs;
            if (Connection.ExecuteCommandWithRs(cmd, out rs))
            {
                while (rs.HasMoreRecords())
                {
                    // These are unboxing casts, so each column must arrive as exactly that type,
                    // decimal for FreightCost, Freight and Weight. Any other boxed type throws
                    // InvalidCastException.
                    var shipment = new SOShipments()
                    {
                        SONumber = (string)rs.NZFieldValue("SalesOrderNumber"),
                        ShipmentNumber = (string)rs.NZFieldValue("ShipmentNumber"),
                        ShipToName = (string)rs.NZFieldValue("ShipToName"),
                        ShipToAttn = (string)rs.NZFieldValue("ShipToAttn"),
                        ShipToAddr1 = (string)rs.NZFieldValue("ShipToAddr1"),
                        ShipToAddr2 = (string)rs.NZFieldValue("ShipToAddr2"),
                        ShipToAddr3 = (string)rs.NZFieldValue("ShipToAddr3"),
                        ShipToCity = (string)rs.NZFieldValue("ShipToCity"),
                        ShipToState = (string)rs.NZFieldValue("ShipToState"),
                        ShipToZip = (string)rs.NZFieldValue("ShipToZip"),
                        ShipToCountry = (string)rs.NZFieldValue("ShipToCountry"),
                        ShipToPhone = (string)rs.NZFieldValue("ShipToPhone"),
                        Email = (string)rs.NZFieldValue("Email"),
                        ShipDate = rs.NZFieldValueDateTime("ShipDate"),
                        DeliveryDate = rs.NZFieldValueDateTime("DeliveryDate"),
                        EstimatedDeliveryDate = rs.NZFieldValueDateTime("EstimatedDeliveryDate"),
                        ShipMethod = (string)rs.NZFieldValue("ShipMethod"),
                        ShipMethodDescription = (string)rs.NZFieldValue("ShipMethodDescription"),
                        TrackingNumbers = (string)rs.NZFieldValue("TrackingNumbers"),
                        ShipmentNotes = (string)rs.NZFieldValue("ShipmentNotes"),
                        FreightCost = (decimal)rs.NZFieldValue("FreightCost"),
                        Freight = (decimal)rs.NZFieldValue("Freight"),
                        Weight = (decimal)rs.NZFieldValue("Weight"),
                        ShippingCompany = (string)rs.NZFieldValue("ShippingCompany"),
                        ShippingCompanyName = (string)rs.NZFieldValue("ShippingCompanyName"),
                        ShippingCompanyWebsite = (string)rs.NZFieldValue("ShippingCompanyWebsite"),
                        ShippingCompanyTrackingURL = (string)rs.NZFieldValue("ShippingCompanyTrackingURL")
                    };

                    oShipmentList.Add(shipment);
                    // Advancing after Add is what lets HasMoreRecords eventually report the end of
                    // the rows.
                    rs.MoveNext();
                }
            }

            Connection.CloseResults(rs);
            return oShipmentList;
        }

        /// <summary>
        /// Add Package to Shipment
        /// </summary>
        /// <param name="shipment"></param>
        /// <param name="userID"></param>
        public static void AddShipmentPackage(SOShipments shipment, string userID)
        {
            Command cmd = new Command();
            // Unlike the other procedures in these helpers, this name has no "_jaldetix." schema
            // prefix, so it resolves through the connection's default schema.
            cmd.SetProcedure("JALDETIX_AddShipmentPackage");
            cmd.AddString("@vs_ShipmentNumber", shipment.ShipmentNumber);
            // The shipment's whole TrackingNumbers text is sent as the single tracking number of
            // the new package. CheckDuplicateTracking is the method that tests that pairing
            // against existing packages.
            cmd.AddString("@vs_TrackingNumber", shipment.TrackingNumbers);
            cmd.AddDateTime("@vd_EstimatedDeliveryDate", shipment.EstimatedDeliveryDate);
            cmd.AddDateTime("@vd_DeliveryDate", shipment.DeliveryDate);
            cmd.AddString("@vs_ShippingMethod", shipment.ShipMethod);
            cmd.AddString("@vs_ShipmentNotes", shipment.ShipmentNotes);
            cmd.AddDecimal("@vm_FreightCost", shipment.FreightCost);
            cmd.AddDecimal("@vm_Freight", shipment.Freight);
            cmd.AddDecimal("@vd_Weight", shipment.Weight);
            // The user ID is passed through exactly as given, with no lookup here.
            cmd.AddString("@vs_UserID", userID);

			Connection.ExecuteCommand(cmd);
        }

        #endregion
    }
}
