/*
 * Serves sales quote and order lookups by running SQL text or _jaldetix stored procedures through
 * DG.DB's Connection and mapping result rows onto business objects. Most public Get methods build
 * a Command with the procedure name and parameters, then hand it to a matching Build method. That
 * method executes the command, loops with HasMoreRecords and MoveNext, fills each row through a
 * private Populate method or an inline initializer, and closes the Results. GetLiveSalesOrderByID
 * chains three procedures, feeding the header's SOID and OrderNumber into the line and shipment
 * queries, so the header must be read first. Separate helpers test and generate quote numbers
 * against SOQuotes.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Configuration;
using DG.DB;
using SolmeNo.Resources;

namespace SolmeNo
{
	/// <summary>
	/// Only static methods and no fields; each call builds its own Command or SQLString and
	/// Results.
	/// </summary>
	public class SalesUtils
	{
		/// <summary>
		/// Check if a quote number is unique.
		/// </summary>
		/// <param name="sQuoteNumber"></param>
		/// <returns>If the quote number is unique or not.</returns>
		public static bool ValidateUniqueQuoteNumber(string sQuoteNumber)
		{
			// Any row with this number counts, whatever its Active flag. ActiveSalesQuoteExists,
			// by contrast, counts only Active = 1 rows.
			SQLString strSql = new SQLString("SELECT QuoteID FROM SOQuotes ");
			strSql.Append("WHERE QuoteNumber = [@QuoteNumber] ");
			strSql.addString("@QuoteNumber", sQuoteNumber);

			Results rs;
			// A single row makes the number taken. A query that does not execute falls through to
			// the true branch.
			if (Connection.ExecuteSQLStringWithRs(strSql, out rs) && rs.HasMoreRecords())
			{
				Connection.CloseResults(rs);
				return false;
			}
			Connection.CloseResults(rs);
			return true;
		}

		/// <summary>
		/// Check if a quote number is unique, if not return a new quote number.
		/// </summary>
		/// <param name="sQuoteNumber"></param>
		/// <returns></returns>
		public static string EnsureUniqueQuoteNumber(string sQuoteNumber)
		{
			// Returns the first free number in the series base, base-1, base-2, and so on. If the
			// input already ends in a numeric suffix, the search starts from that suffix. Example:
			// with "Q100" taken and "Q100-1" free, input "Q100" returns "Q100-1".
			string sQNbr = sQuoteNumber;
			string sCheckQuoteNumber = null;
			int nDupNum = 0;
			bool bNeedCheckDup = false;

			// Check if the Quote ID already has dup number appended to it.
			Regex regex = new Regex(@"-\d+$");
			Match result = regex.Match(sQNbr);
			if (result.Success)
			{
				// Drops the matched suffix to get the base, so "Q100-2" gives "Q100".
				sQNbr = sQuoteNumber.Substring(0, sQuoteNumber.Length - result.Value.Length);
				// Substring(1) skips the hyphen, so "-2" gives 2. A suffix of "-0" gives 0, so the
				// bare base "Q100" is tried first. Digits beyond Int32 range make Int32.Parse
				// throw OverflowException.
				nDupNum = Int32.Parse(result.Value.Substring(1));
			}

			// First time do not need to check dup number.
			while (!bNeedCheckDup)
			{
				// A zero counter means no suffix. Starting from "Q100-2", the candidates are
				// "Q100-2", then "Q100-3", and so on.
				sCheckQuoteNumber = sQNbr + (nDupNum == 0 ? "" : "-" + nDupNum);
				SQLString strSql = new SQLString("SELECT QuoteID FROM SOQuotes WHERE QuoteNumber = [@QuoteNumber]");
				strSql.addString("@QuoteNumber", sCheckQuoteNumber);

				Results rs;
				if (Connection.ExecuteSQLStringWithRs(strSql, out rs) && rs.HasMoreRecords())
				{
					Connection.CloseResults(rs);
					// The candidate exists, so the next pass tries the following number.
					nDupNum++;
				}
				else
				{
					Connection.CloseResults(rs);
					bNeedCheckDup = true;
				}
			}

			return sCheckQuoteNumber;
		}

		/// <summary>
		/// Checks if sales quote is active
		/// </summary>
		/// <returns></returns>
		public static bool ActiveSalesQuoteExists(string salesQuoteNumber)
		{
			// COUNT(*) yields exactly one row, so column 0 can be read without checking
			// HasMoreRecords. Only quotes with Active = 1 are counted.
			SQLString sql = new SQLString("SELECT COUNT(*) FROM SOQuotes WHERE Active = 1 AND QuoteNumber=[@SalesQuoteNumber]");
			sql.addString("@SalesQuoteNumber", salesQuoteNumber);
			Results results;
			Connection.ExecuteSQLStringWithRs(sql, out results);
			// Reads the first column of the current row; any count above zero means an active
			// quote has that number.
			bool retVal = 0 < results.FieldValueInt(0);
			Connection.CloseResults(results);
			return retVal;
		}

		/// <summary>
		/// Checks if sales order exists
		/// </summary>
		/// <param name="salesOrderNumber"></param>
		/// <returns></returns>
		public static bool ActiveSalesOrderExists(string salesOrderNumber)
		{
			// Unlike the quote check, there is no Active condition. Any order row with this
			// SONumber makes the result true.
			SQLString sql = new SQLString("SELECT COUNT(*) FROM SOOrders WHERE SONumber=[@SalesOrderNumber]");
			sql.addString("@SalesOrderNumber", salesOrderNumber);
			Results results;
			Connection.ExecuteSQLStringWithRs(sql, out results);
			bool retVal = 0 < results.FieldValueInt(0);
			Connection.CloseResults(results);
			return retVal;
		}

		/// <summary>
		/// Gets active sales quote details
		/// </summary>
		/// <param name="salesQuoteNumber"></param>
		/// <returns></returns>
		public static List<ESN_ActiveSalesQuoteDetails> GetActiveSalesQuoteDetails(string salesQuoteNumber)
		{
			Command cmd = new Command();
			cmd.SetProcedure("_jaldetix.JALDETIX_GetActiveSalesQuoteDetails");
			cmd.AddString("@QuoteNumber", salesQuoteNumber);
			// The returned list holds one ESN_ActiveSalesQuoteDetails per procedure row, or is
			// empty.
			return BuildActiveSalesQuoteDetails(cmd);
		}

		/// <summary>
		/// The date range and both IDs go to the procedure unchanged; all filtering happens there.
		/// </summary>
		public static List<ESN_ActiveSalesQuotesByDate> GetActiveSalesQuotesByDates(DateTime startDate, DateTime endDate, int contactId, int shipToId)
		{
			Command cmd = new Command();
			cmd.SetProcedure("_jaldetix.JALDETIX_GetActiveSalesQuotesByDate");
			cmd.AddDateTime("@StartDate", startDate);
			cmd.AddDateTime("@EndDate", endDate);
			cmd.AddInt("@ContactID", contactId);
			cmd.AddInt("@ShipToID", shipToId);
			return BuildActiveSalesQuotesByDates(cmd);
		}
		
		/// <summary>
		/// Gets active sales order details
		/// </summary>
		/// <param name="salesOrderNumber"></param>
		/// <returns></returns>
		public static List<ESN_ActiveSalesOrderDetails> GetActiveSalesOrderDetails(string salesOrderNumber)
		{
			Command cmd = new Command();
			cmd.SetProcedure("_jaldetix.JALDETIX_GetActiveSalesOrderDetails");
			cmd.AddString("@OrderNumber", salesOrderNumber);
			// The order details use the same column set as the quote details, mapped by
			// PopulateJALDETIX_ActiveSalesOrderDetails.
			return BuildActiveSalesOrderDetails(cmd);
		}

		/// <summary>
		/// Gets Active Sales Orders by dates
		/// </summary>
		/// <param name="startDate"></param>
		/// <param name="endDate"></param>
		/// <param name="contactId"></param>
		/// <param name="shipToId"></param>
		/// <returns></returns>
		public static List<ESN_ActiveSalesOrdersByDate> GetActiveSalesOrdersByDates(DateTime startDate, DateTime endDate, int contactId, int shipToId)
		{
			Command cmd = new Command();
			cmd.SetProcedure("_jaldetix.JALDETIX_GetActiveSalesOrdersByDate");
			cmd.AddDateTime("@StartDate", startDate);
			cmd.AddDateTime("@EndDate", endDate);
			cmd.AddInt("@ContactID", contactId);
			cmd.AddInt("@ShipToID", shipToId);
			return BuildActiveSalesOrdersByDates(cmd);
		}

        /// <summary>
        /// Builds a full order view in three round trips: header, then lines by the header's SOID,
        /// then shipments by the header's OrderNumber. The order matters because the second and
        /// third commands take their keys from the first result.
        /// </summary>
        public static ESN_GetSalesOrderByID GetLiveSalesOrderByID(string customerNumber, string orderNumber)
        {
            Command cmd = new Command();
            cmd.SetProcedure("_jaldetix.JALDETIX_GetLiveSalesOrderByID");
            cmd.AddString("@customerNumber", customerNumber);
            cmd.AddString("@orderNumber", orderNumber);
            // If the header procedure returns no rows, result is the freshly constructed object
            // from BuildSalesOrderById. The two later calls then run with its default SOID and
            // OrderNumber.
            ESN_GetSalesOrderByID result = BuildSalesOrderById(cmd);

            Command cmd2 = new Command();
            cmd2.SetProcedure("_jaldetix.JALDETIX_GetLiveSalesOrderLinesByID");
            cmd2.AddInt("@SOID", result.SOID);
            List<getSalesOrderLinesData> salesOrderLines = BuildSalesOrderLines(cmd2);
            result.SalesOrderLines = salesOrderLines;

            Command cmd3 = new Command();
            // Same procedure that ESN_Shipments.GetSoShipments calls, but here the rows are mapped
            // into getTrackingInformationData instead of SOShipments.
            cmd3.SetProcedure("_jaldetix.JALDETIX_GetShipments");
            cmd3.AddString("@vs_SONumberOrShipmentNumber", result.OrderNumber);
            List<getTrackingInformationData> trackingInformation = BuildSalesOrderTrackingInformation(cmd3);
            result.TrackingInformation = trackingInformation;
            
            return result;
        }

        /// <summary>
        /// Public so callers can pass any command whose rows carry these column names. One entry is
        /// added per row; the list is empty when there are no rows or the command fails.
        /// </summary>
        public static List<getSalesOrderLinesData> BuildSalesOrderLines(Command cmd)
        {
            List<getSalesOrderLinesData> soListData = new List<getSalesOrderLinesData>();
            Results rs;
            if (Connection.ExecuteCommandWithRs(cmd, out rs))
            {
                while (rs.HasMoreRecords())
                {
                    // Every value is read as a string and then converted. Convert.ToInt32 and
                    // Convert.ToDecimal parse with the current culture, and text they cannot parse
                    // throws FormatException.
                    getSalesOrderLinesData elistitem = new getSalesOrderLinesData()
                        {
                            LineNumber = Convert.ToInt32(rs.NZFieldValueString("LineNumber")),
                            ItemNumber = Convert.ToString(rs.NZFieldValueString("ItemNumber")),
                            Description = Convert.ToString(rs.NZFieldValueString("Description")),
                            Note = Convert.ToString(rs.NZFieldValueString("Note")),
                            UnitOfMeasure = Convert.ToString(rs.NZFieldValueString("UnitOfMeasure")),
                            SKU = Convert.ToString(rs.NZFieldValueString("SKU")),
                            OrderQty = Convert.ToDecimal(rs.NZFieldValueString("OrderQty")),
                            ShipQty = Convert.ToDecimal(rs.NZFieldValueString("ShipQty")),
                            Tax = Convert.ToDecimal(rs.NZFieldValueString("Tax")),
                            Total = Convert.ToDecimal(rs.NZFieldValueString("Total")),
                            UnitPrice = Convert.ToDecimal(rs.NZFieldValueString("UnitPrice"))
                        };
                    soListData.Add(elistitem);
                    rs.MoveNext();
                }
            }
            Connection.CloseResults(rs);
            return soListData;
        }

        /// <summary>
        /// CarrierAccountNumber is filled from the ShipmentNumber column, and DeliveryCharge from
        /// Freight through NZFieldValueCurrency.
        /// </summary>
        public static List<getTrackingInformationData> BuildSalesOrderTrackingInformation(Command cmd)
        {
            List<getTrackingInformationData> soListData = new List<getTrackingInformationData>();
            Results rs;
            if (Connection.ExecuteCommandWithRs(cmd, out rs))
            {
                while (rs.HasMoreRecords())
                {
                    getTrackingInformationData elistitem = new getTrackingInformationData()
                    {
                        CarrierAccountNumber = Convert.ToString(rs.NZFieldValueString("ShipmentNumber")),
                        DeliveryCharge = Convert.ToDecimal(rs.NZFieldValueCurrency("Freight")),
                        DeliveryDate = Convert.ToDateTime(rs.NZFieldValueDateTime("DeliveryDate")),
                        ShippingDate = Convert.ToDateTime(rs.NZFieldValueDateTime("ShipDate")),
                        Weight = Convert.ToDecimal(rs.NZFieldValueString("Weight")),
                        Note = Convert.ToString(rs.NZFieldValueString("ShipmentNotes")),
                        TrackingNumber = Convert.ToString(rs.NZFieldValueString("TrackingNumbers")),
                        TrackingURL = Convert.ToString(rs.NZFieldValueString("ShippingCompanyTrackingURL"))
                    };
                    soListData.Add(elistitem);
                    rs.MoveNext();
                }
            }
            Connection.CloseResults(rs);
            return soListData;
        }

        /// <summary>
        /// Each row replaces result, so with several rows the last one wins. With none, the default
        /// object created first is returned.
        /// </summary>
        public static ESN_GetSalesOrderByID BuildSalesOrderById(Command cmd)
        {
            ESN_GetSalesOrderByID result = new ESN_GetSalesOrderByID();
            Results rs;

            if (Connection.ExecuteCommandWithRs(cmd, out rs))
            {
                while (rs.HasMoreRecords())
                {
                    result = new ESN_GetSalesOrderByID()
                    {
                        SOID = Convert.ToInt32(rs.NZFieldValueString("SalesOrderId")),
                        CustomerNumber = Convert.ToString(rs.NZFieldValueString("CustomerNumber")),
                        OrderNumber = Convert.ToString(rs.NZFieldValueString("OrderNumber")),
                        ShipToNumber = Convert.ToString(rs.NZFieldValueString("ShipToNumber")),
                        ShipToName = Convert.ToString(rs.NZFieldValueString("ShipToName")),
                        ShipToAddress = Convert.ToString(rs.NZFieldValueString("ShipToAddress")),
                        ShipToState = Convert.ToString(rs.NZFieldValueString("ShipToState")),
                        ShipToCity = Convert.ToString(rs.NZFieldValueString("ShipToCity")),
                        ShipToZip = Convert.ToString(rs.NZFieldValueString("ShipToZip")),
                        BillToName = Convert.ToString(rs.NZFieldValueString("BillToName")),
                        BillToNumber = Convert.ToString(rs.NZFieldValueString("BillToNumber")),
                        BillToAddress = Convert.ToString(rs.NZFieldValueString("BillToAddress")),
                        BillToCity = Convert.ToString(rs.NZFieldValueString("BillToCity")),
                        BillToState = Convert.ToString(rs.NZFieldValueString("BillToState")),
                        BillToZip = Convert.ToString(rs.NZFieldValueString("BillToZip")),
                        OrderTypeDescription = Convert.ToString(rs.NZFieldValueString("OrderTypeDescription")),
                        OrderStatusDescription = Convert.ToString(rs.NZFieldValueString("OrderStatusDescription")),
                        OrderDate = Convert.ToDateTime(rs.NZFieldValueDateTime("OrderDate")),
                        ShipDate = Convert.ToDateTime(rs.NZFieldValueDateTime("ShipDate")),
                        DiscountTotal = Convert.ToDecimal(rs.NZFieldValueString("DiscountTotal")),
                        SubTotal = Convert.ToDecimal(rs.NZFieldValueString("SubTotal")),
                        Tax = Convert.ToDecimal(rs.NZFieldValueString("Tax")),
                        Total = Convert.ToDecimal(rs.NZFieldValueString("Total")),
                        OrderedBy = Convert.ToString(rs.NZFieldValueString("OrderedBy")),
                        PONumber = Convert.ToString(rs.NZFieldValueString("PONumber")),
                        Remarks = Convert.ToString(rs.NZFieldValueString("Remarks")),
                        ThirdPartyOrderNumber = Convert.ToString(rs.NZFieldValueString("ThirdPartyOrderNumber"))

                    };
                    // Moving on is needed even though only one object is kept; otherwise the loop
                    // would not reach the end of the rows.
                    rs.MoveNext();
                }
            }

            Connection.CloseResults(rs);
            return result;
        }

		/// <summary>
		/// Builds the ActiveSalesQuoteDetails object
		/// </summary>
		/// <param name="cmd"></param>
		/// <returns></returns>
		public static List<ESN_ActiveSalesQuoteDetails> BuildActiveSalesQuoteDetails(Command cmd)
		{
			// Same execute, loop, close shape as the other Build methods, with the row mapping
			// moved into a Populate method.
			List<ESN_ActiveSalesQuoteDetails> result = new List<ESN_ActiveSalesQuoteDetails>();
			Results rs;
			if (Connection.ExecuteCommandWithRs(cmd, out rs))
			{
				while (rs.HasMoreRecords())
				{
					// The Populate method only reads the current row; advancing stays here in the
					// loop.
					result.Add(PopulateJALDETIX_ActiveSalesQuoteDetails(rs));
					rs.MoveNext();
				}
			}
			Connection.CloseResults(rs);
			return result;
		}
        
		/// <summary>
		/// Builds the ActiveSalesOrderDetails object
		/// </summary>
		/// <param name="cmd"></param>
		/// <returns></returns>
		public static List<ESN_ActiveSalesOrderDetails> BuildActiveSalesOrderDetails(Command cmd)
		{
			List<ESN_ActiveSalesOrderDetails> result = new List<ESN_ActiveSalesOrderDetails>();
			Results rs;
			if (Connection.ExecuteCommandWithRs(cmd, out rs))
			{
				while (rs.HasMoreRecords())
				{
					result.Add(PopulateJALDETIX_ActiveSalesOrderDetails(rs));
					rs.MoveNext();
				}
			}
			Connection.CloseResults(rs);
			return result;
		}

		/// <summary>
		/// Populate the JALDETIX_ActiveSalesQuoteDetails buisness object
		/// </summary>
		/// <param name="rs"></param>
		/// <returns></returns>
		private static ESN_ActiveSalesQuoteDetails PopulateJALDETIX_ActiveSalesQuoteDetails(Results rs)
		{
			// The "Item" column feeds ItemNumber. "UnitOfMeaser" is read exactly as spelled here,
			// so it has to match the column name the procedure returns.
			return new ESN_ActiveSalesQuoteDetails
			{
				EquipmentNumber = Convert.ToString(rs.NZFieldValueString("EquipmentNumber")),
				ContractNumber = Convert.ToString(rs.NZFieldValueString("ContractNumber")),
				ItemNumber = Convert.ToString(rs.NZFieldValueString("Item")),
				ItemDescription = Convert.ToString(rs.NZFieldValueString("ItemDescription")),
				UnitOfMeasure = Convert.ToString(rs.NZFieldValueString("UnitOfMeaser")),
				Price = Convert.ToDecimal(rs.NZFieldValueString("Price")),
				Quantity = Convert.ToDecimal(rs.NZFieldValueString("Quantity")),
				Discount = Convert.ToDecimal(rs.NZFieldValueString("Discount"))
			};
		}
	
		/// <summary>
		/// Populate the JALDETIX_ActiveSalesOrderDetails buisness object
		/// </summary>
		/// <param name="rs"></param>
		/// <returns></returns>
		private static ESN_ActiveSalesOrderDetails PopulateJALDETIX_ActiveSalesOrderDetails(Results rs)
		{
			// Reads the same eight columns as the quote version; a column change in one procedure
			// needs the matching change here.
			return new ESN_ActiveSalesOrderDetails
			{
				EquipmentNumber = Convert.ToString(rs.NZFieldValueString("EquipmentNumber")),
				ContractNumber = Convert.ToString(rs.NZFieldValueString("ContractNumber")),
				ItemNumber = Convert.ToString(rs.NZFieldValueString("Item")),
				ItemDescription = Convert.ToString(rs.NZFieldValueString("ItemDescription")),
				UnitOfMeasure = Convert.ToString(rs.NZFieldValueString("UnitOfMeaser")),
				Price = Convert.ToDecimal(rs.NZFieldValueString("Price")),
				Quantity = Convert.ToDecimal(rs.NZFieldValueString("Quantity")),
				Discount = Convert.ToDecimal(rs.NZFieldValueString("Discount"))
			};
		}

		/// <summary>
		/// Rows arrive from the procedure already filtered by date, contact and ship-to.
		/// </summary>
		public static List<ESN_ActiveSalesQuotesByDate> BuildActiveSalesQuotesByDates(Command cmd)
		{
			List<ESN_ActiveSalesQuotesByDate> result = new List<ESN_ActiveSalesQuotesByDate>();
			Results rs;
			if (Connection.ExecuteCommandWithRs(cmd, out rs))
			{
				while (rs.HasMoreRecords())
				{
					result.Add(PopulateJALDETIX_ActiveSalesQuotesByDate(rs));
					rs.MoveNext();
				}
			}
			Connection.CloseResults(rs);
			return result;
		}

		/// <summary>
		/// Populate JALDETIX_ActiveSalesQuotesByDate business object
		/// </summary>
		/// <param name="rs"></param>
		/// <returns></returns>
		private static ESN_ActiveSalesQuotesByDate PopulateJALDETIX_ActiveSalesQuotesByDate(Results rs)
		{
			// Date and DueBy are parsed from text by Convert.ToDateTime with the current culture;
			// text it cannot parse throws FormatException.
			return new ESN_ActiveSalesQuotesByDate
			{
				SalesQuoteNumber = Convert.ToString(rs.NZFieldValueString("SalesQuoteNumber")),
				Description = Convert.ToString(rs.NZFieldValueString("Description")),
				Date = Convert.ToDateTime(rs.NZFieldValueString("Date")),
				CustomerPONumber = Convert.ToString(rs.NZFieldValueString("CustomerPONumber")),
				OrderedBy = Convert.ToString(rs.NZFieldValueString("OrderedBy")),
				SalesRep = Convert.ToString(rs.NZFieldValueString("SalesRep")),
				OrderType = Convert.ToString(rs.NZFieldValueString("OrderType")),
				DueBy = Convert.ToDateTime(rs.NZFieldValueString("DueBy")),
				ShippingAttentionTo = Convert.ToString(rs.NZFieldValueString("ShippingAttnTo")),
				ShippingAddress = Convert.ToString(rs.NZFieldValueString("ShippingAddress")),
				ShippingCity = Convert.ToString(rs.NZFieldValueString("ShippingCity")),
				ShippingState = Convert.ToString(rs.NZFieldValueString("ShippingState")),
				ShippingZip = Convert.ToString(rs.NZFieldValueString("ShippingZip")),
				BillingAttentionTo = Convert.ToString(rs.NZFieldValueString("BillingAttnTo")),
				BillingAddress = Convert.ToString(rs.NZFieldValueString("BillingAddress")),
				BillingCity = Convert.ToString(rs.NZFieldValueString("BillingCity")),
				BillingState = Convert.ToString(rs.NZFieldValueString("BillingState")),
				BillingZip = Convert.ToString(rs.NZFieldValueString("BillingZip")),
				Total = Convert.ToDecimal(rs.NZFieldValueString("Total")),
				Tax = Convert.ToDecimal(rs.NZFieldValueString("Tax"))
			};
		}

		/// <summary>
		/// Builds ActiveSalesOrdersByDates list
		/// </summary>
		/// <param name="cmd"></param>
		/// <returns></returns>
		public static List<ESN_ActiveSalesOrdersByDate> BuildActiveSalesOrdersByDates(Command cmd)
		{
			List<ESN_ActiveSalesOrdersByDate> result = new List<ESN_ActiveSalesOrdersByDate>();
			Results rs;
			if (Connection.ExecuteCommandWithRs(cmd, out rs))
			{
				while (rs.HasMoreRecords())
				{
					result.Add(PopulateJALDETIX_ActiveSalesOrdersByDate(rs));
					rs.MoveNext();
				}
			}
			Connection.CloseResults(rs);
			return result;
		}

		/// <summary>
		/// Populate JALDETIX_ActiveSalesOrdersByDate business object
		/// </summary>
		/// <param name="rs"></param>
		/// <returns></returns>
		private static ESN_ActiveSalesOrdersByDate PopulateJALDETIX_ActiveSalesOrdersByDate(Results rs)
		{
			// Compared with the quote version, this adds SalesOrderNumber, OrderStatus and
			// Freight.
			return new ESN_ActiveSalesOrdersByDate
			{
				SalesOrderNumber = Convert.ToString(rs.NZFieldValueString("SalesOrderNumber")),
				SalesQuoteNumber = Convert.ToString(rs.NZFieldValueString("SalesQuoteNumber")),
				Description = Convert.ToString(rs.NZFieldValueString("Description")),
				Date = Convert.ToDateTime(rs.NZFieldValueString("Date")),
				CustomerPONumber = Convert.ToString(rs.NZFieldValueString("CustomerPONumber")),
				OrderedBy = Convert.ToString(rs.NZFieldValueString("OrderedBy")),
				SalesRep = Convert.ToString(rs.NZFieldValueString("SalesRep")),
				OrderType = Convert.ToString(rs.NZFieldValueString("OrderType")),
				OrderStatus = Convert.ToString(rs.NZFieldValueString("OrderStatus")),
				DueBy = Convert.ToDateTime(rs.NZFieldValueString("DueBy")),
				ShippingAttentionTo = Convert.ToString(rs.NZFieldValueString("ShippingAttnTo")),
				ShippingAddress = Convert.ToString(rs.NZFieldValueString("ShippingAddress")),
				ShippingCity = Convert.ToString(rs.NZFieldValueString("ShippingCity")),
				ShippingState = Convert.ToString(rs.NZFieldValueString("ShippingState")),
				ShippingZip = Convert.ToString(rs.NZFieldValueString("ShippingZip")),
				BillingAttentionTo = Convert.ToString(rs.NZFieldValueString("BillingAttnTo")),
				BillingAddress = Convert.ToString(rs.NZFieldValueString("BillingAddress")),
				BillingCity = Convert.ToString(rs.NZFieldValueString("BillingCity")),
				BillingState = Convert.ToString(rs.NZFieldValueString("BillingState")),
				BillingZip = Convert.ToString(rs.NZFieldValueString("BillingZip")),
				Total = Convert.ToDecimal(rs.NZFieldValueString("Total")),
				Tax = Convert.ToDecimal(rs.NZFieldValueString("Tax")),
				Freight = Convert.ToDecimal(rs.NZFieldValueString("Freight"))
			};
		}

        /// <summary>
        /// This will access the JALDETIX_GetLiveSalesOrders stored proc. This will get a list of sales orders given certain filters.
        /// </summary>
        /// <param name="customerNumber"></param>
        /// <param name="orderNumber"></param>
        /// <param name="poNumber"></param>
        /// <param name="thirdPartyOrderNumber"></param>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <param name="curPage"></param>
        /// <param name="pageSize"></param>
        /// <returns></returns>
        public static getSalesOrderList GetLiveSalesOrders(string customerNumber, 
                                                           string orderNumber,
                                                           string poNumber, 
                                                           string thirdPartyOrderNumber, 
                                                           DateTime startDate, 
                                                           DateTime endDate, 
                                                           int curPage, 
                                                           int pageSize)
        {
            // Status is set to SUCCESS up front and is not changed below, even when no rows come
            // back or the command fails.
            var getSalesOrderListResult = new getSalesOrderList();
            getSalesOrderListResult.StatusDescription = String.Empty;
            getSalesOrderListResult.Status = ResStrings.SUCCESS;

            // totalCount only supplies the starting value for the output parameter; the result is
            // read back from the command later.
            int totalCount = 0;
            Command cmd = new Command();
            cmd.SetProcedure("_jaldetix.JALDETIX_GetLiveSalesOrders");
            cmd.AddString("@CustomerNumber", customerNumber);
            cmd.AddString("@OrderNumber", orderNumber);
            cmd.AddString("@PONumber", poNumber);
            cmd.AddString("@ThirdPartyOrderNumber", thirdPartyOrderNumber);
            cmd.AddDate("@StartDate", startDate);
            cmd.AddDate("@EndDate", endDate);
            // Paging is done inside the procedure; curPage and pageSize are passed unchanged.
            cmd.AddInt("@CurPage", curPage);
            cmd.AddInt("@PageSize", pageSize);
            cmd.AddInt("@TotalCount", totalCount, Command.ParameterDirection.Output);

            Results rs;
            if (Connection.ExecuteCommandWithRs(cmd, out rs))
            {
                while (rs.HasMoreRecords())
                {
                    // Money columns go through NZFieldValueCurrency and Convert.ToDecimal, while
                    // the dates are taken directly from NZFieldValueDateTime.
                    var soListItem = new getSalesOrderListData()
                        {
                            CustomerNumber = rs.NZFieldValueString("CustomerNumber"),
                            OrderNumber = rs.NZFieldValueString("OrderNumber"),
                            OrderStatusDescription = rs.NZFieldValueString("OrderStatusDescription"),
                            OrderTypeDescription = rs.NZFieldValueString("OrderTypeDescription"),
                            OrderDate = rs.NZFieldValueDateTime("OrderDate"),
                            ShipDate = rs.NZFieldValueDateTime("ShipDate"),
                            DiscountTotal = Convert.ToDecimal(rs.NZFieldValueCurrency("DiscountTotal")),
                            ThirdPartyOrderNumber = rs.NZFieldValueString("ThirdPartyOrderNumber"),
                            SubTotal = Convert.ToDecimal(rs.NZFieldValueCurrency("SubTotal")),
                            Tax = Convert.ToDecimal(rs.NZFieldValueCurrency("Tax")),
                            Total = Convert.ToDecimal(rs.NZFieldValueCurrency("Total")),
                            PONumber = rs.NZFieldValueString("PONumber"),
                            Remarks = rs.NZFieldValueString("Remarks")
                        };
                    // SalesOrderList is not created in this method; it has to exist on the
                    // getSalesOrderList object already.
                    getSalesOrderListResult.SalesOrderList.Add(soListItem);
                    rs.MoveNext();
                }
                // The total is read only after every row has been consumed, and only on the
                // executed path. Otherwise TotalOrder keeps whatever value the object started
                // with.
                getSalesOrderListResult.TotalOrder = cmd.ParameterInt("@TotalCount");
            }
            Connection.CloseResults(rs);
            return getSalesOrderListResult;
        }

        /// <summary>
        /// This will access the JALDETIX_GetLiveRecentlyPurchasedItems stored proc. This will get a list of  
        /// recently purchased products for a customer in the given date range.
        /// </summary>
        /// <param name="customerNumber"></param>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <param name="curPage"></param>
        /// <param name="pageSize"></param>
        /// <returns></returns>
        public static ESN_RecentlyPurchasedItemsResult GetLiveRecentlyPurchasedItems(string customerNumber, 
                                                                                     DateTime startDate, 
                                                                                     DateTime endDate, 
                                                                                     int curPage, 
                                                                                     int pageSize)
        {
            var recentlyPurchasedItemsInformation = new ESN_RecentlyPurchasedItemsResult();
            var recentlyPurchasedItems = new ESN_RecentlyPurchasedItems();

            // Like GetLiveSalesOrders, paging and date filtering happen in the procedure, and
            // @TotalCount comes back as an output parameter.
            Command cmd = new Command();
            cmd.SetProcedure("_jaldetix.JALDETIX_GetLiveRecentlyPurchasedItems");
            cmd.AddString("@CustomerNumber", customerNumber);
            cmd.AddDate("@StartDate", startDate);
            cmd.AddDate("@EndDate", endDate);
            cmd.AddInt("@CurPage", curPage);
            cmd.AddInt("@PageSize", pageSize);
            cmd.AddInt("@TotalCount", 0, Command.ParameterDirection.Output);

            Results rs;
            if (Connection.ExecuteCommandWithRs(cmd, out rs))
            {
                // Checks to see if the query returned any results
                while (rs.HasMoreRecords())
                {
                    // Convert.ToInt32 rounds a fractional TimesOrdered value to the nearest
                    // integer, with halves going to the even neighbor. For example, 2.5 becomes 2
                    // and 3.5 becomes 4.
                    var recentlyPurchasedItem = new ESN_RecentlyPurchasedItem()
                        {
                            SKU = rs.NZFieldValueString("SKU"),
                            LastQtyOrdered = Convert.ToDecimal(rs.NZFieldValueCurrency("LastQtyOrdered")),
                            LastOrderedDate = rs.NZFieldValueDateTime("LastOrderedDate"),
                            Part = rs.NZFieldValueString("Part"),
                            TotalQtyOrdered = Convert.ToDecimal(rs.NZFieldValueCurrency("TotalQtyOrdered")),
                            Supplier = rs.NZFieldValueString("Supplier"),
                            TimesOrdered = Convert.ToInt32(rs.NZFieldValueCurrency("TimesOrdered")),
                            UnitOfMeasure = rs.NZFieldValueString("UnitOfMeasure")
                        };

                    recentlyPurchasedItems.Add(recentlyPurchasedItem);
                    rs.MoveNext();
                }
                // Products and Count are assigned only when the command executed. Otherwise the
                // returned object keeps the defaults from its constructor.
                recentlyPurchasedItemsInformation.Products = recentlyPurchasedItems;
                // Read after the loop has consumed all rows, the same order GetLiveSalesOrders
                // uses.
                recentlyPurchasedItemsInformation.Count = cmd.NZParameterInt("@TotalCount");
                Connection.CloseResults(rs);
            }

            return recentlyPurchasedItemsInformation;
        }
	}
}
