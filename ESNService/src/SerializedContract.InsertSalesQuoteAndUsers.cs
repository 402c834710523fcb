/*
 * Implements web-service operations that create a sales quote (optionally followed by a sales
 * order and a purchase order), list active users, look up one user, and save or load an agent's
 * grid and column settings. Every operation picks the database instance from its argument or the
 * DefaultDataBaseInstance app setting, validates the caller's rights through
 * DBUtils.ValidateRights, and then either runs SQL text or a stored procedure through the shared
 * Connection. Results go back inside a collection object whose entry carries Status and
 * StatusDescription, so errors, including caught exceptions, are reported in that entry instead of
 * being thrown to the client. The connection is closed through DBUtils.CloseConnection, either in
 * a finally block or at the end of both the try and catch blocks.
 */
#region Headers

using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Management;
using System.ServiceModel;
using System.Text;


using SolmeNo;
using DG.DB;
using QuaroVik;
using SolmeNo.Resources;
using Ionic.Zip;
using log4net;

#endregion Headers

namespace PriviLix.GARBERO.ESNService {
    /// <summary>
    /// Represents a contract between the web service and its clients that is actually serialized itself
    /// </summary>
    public partial class SerializedContract : ISerializedContract {

        #region Standard Methods

        
        #region InsertSalesQuote

        /// <summary>
        /// insert a new sales quote
        /// </summary>
        /// <param name="pgmid">program id of calling program</param>
        /// <param name="userid">authorized user id</param>
        /// <param name="password">authorized user's password</param>
        /// <param name="dataBaseInstance">alternate database to connect to</param>
        /// <param name="billToCustomerNumber">customerID of sold to company ** required</param>
        /// <param name="shipToCustomerNumber">custoemr number of ship to company</param>
        /// <param name="quoteDate">the date this request was made (current date if not supplied)</param>
        /// <param name="quoteNumber">quote number of this sales quote (system will generate one if this field has no value)</param>
        /// <param name="orderCategory">order category code **</param>
        /// <param name="ARCode">AR code designator</param>
        /// <param name="customerIsTaxExempt">is this customer exempt from taxes</param>
        /// <param name="customerPONumber">purchase order number provided by this customer</param>
        /// <param name="assetID">asset numnber of the equipment</param>
        /// <param name="notes">optional notes to save with this record</param>
        /// <param name="source">source of request (or origin) of sales quote</param>
        /// <param name="quoteDetails">array of line items to insert on new order</param>
        /// <param name="additionalParameters">Optional: CreateSalesOrder = True | False; Create sales order along with new sales quote.</param>
        /// <returns>returns an InsertSalesQuote object</returns>
        public InsertSalesQuote InsertSalesQuote(string pgmid,
                                                 string userid,
                                                 string password,
                                                 string dataBaseInstance,
                                                 string billToCustomerNumber,
                                                 string shipToCustomerNumber,
                                                 DateTime quoteDate,
                                                 DateTime orderDate,
                                                 string quoteNumber,
                                                 string orderCategory,
                                                 string ARCode,
                                                 string customerIsTaxExempt,
                                                 string customerPONumber,
                                                 string assetID,
                                                 string notes,
                                                 string source,
                                                 QuoteItemData[] quoteDetails,
                                                 List<KeyValuePair<string, string>> additionalParameters) {

            // The configured default is read on every call and used only when the caller passes a
            // null, empty or whitespace-only database instance.
            string DefaultDataBaseInstance = ConfigurationManager.AppSettings["DefaultDataBaseInstance"];

            String sDataBaseInstance = String.IsNullOrWhiteSpace(dataBaseInstance) ? DefaultDataBaseInstance : dataBaseInstance;
            // Collection returned to the client. Each return path below adds exactly one
            // insertSalesQuote entry to it before returning, whether it reports success, a
            // validation failure or a caught exception.
            InsertSalesQuote cInsertSalesQuote = new InsertSalesQuote();

            try {
                // Both flags start false and are set only from the request-level
                // additionalParameters, so by default only the quote is created.
                Boolean bCreateSalesOrder = false;
                Boolean bCreatePurchaseOrder = false;

                // Filled from the VENDORNUMBER additional parameter and later looked up with
                // APUtils.GetVendor when a purchase order is requested.
                String sPONumber = null;

                // Filled from the ORDERTYPE additional parameter. It is resolved to an order type
                // ID only when a sales order is requested.
                String sOrderNumber = null;
                String sSONumber = null;
                String sPurOrderNumber = null;
                String sShipToName = null;
                String sShipToAddress = null;
                String sShipToCity = null;
                String sShipToState = null;
                String sShipToZip = null;

                String sShipToCountry = null;
                // The SHIPPINGADDRESSOVERRIDE flag decides whether the ADDITIONALSHIPPING* values
                // below are copied onto the order; without it those values are collected but never
                // used.
                Boolean bOverrideShipToAddress = false;
                int nBillToID;
                int nWarehouseID;
                // Stays 0 unless a sales order is requested with a non-blank ORDERTYPE code, and
                // is assigned to the order in either case.
                int nOrderTypeID = 0;
                int nVendorID = 0;
                int nBinID;

                // Collects non-fatal messages joined by newlines. They do not stop the request and
                // are appended to the StatusDescription of the final entry, on success and on
                // quote failure alike.
                System.Text.StringBuilder sWarnings = new System.Text.StringBuilder();

                // Rights are checked before any customer, item or vendor lookup. Any exception
                // raised here is caught below and returned as a FAILURE entry carrying the
                // exception message.
                SolmeNo.DBUtils.ValidateRights(new SolmeNo.AuthInfo() { User = userid, CompanyID = sDataBaseInstance, Password = password, Version = "8.5.0" }, "InsertSalesQuote", 1, true);


                SolmeNo.ESN_Customer oBillToCustomer;
                // The bill-to customer number is mandatory; a blank value returns
                // CUSTOMER_NUMBER_IS_REQUIRED without touching the customer table.
                if (!String.IsNullOrWhiteSpace(billToCustomerNumber)) {
                    oBillToCustomer = SolmeNo.CustomerUtils.GetCustomer(billToCustomerNumber);
                }
                else {
                    insertSalesQuote cInsertSalesQuoteerror = new insertSalesQuote();
                    cInsertSalesQuoteerror.StatusDescription = SolmeNo.Resources.ResErrors.CUSTOMER_NUMBER_IS_REQUIRED;
                    cInsertSalesQuoteerror.Status = SolmeNo.Resources.ResStrings.FAILURE;
                    cInsertSalesQuote.Add(cInsertSalesQuoteerror);
                    return cInsertSalesQuote;
                }

                // A null result from GetCustomer is treated as an unknown customer number.
                if (oBillToCustomer == null) {
                    insertSalesQuote cInsertSalesQuoteerror = new insertSalesQuote();
                    cInsertSalesQuoteerror.StatusDescription = SolmeNo.Resources.ResErrors.CUSTOMER_NUMBER_NOT_ON_FILE;
                    cInsertSalesQuoteerror.Status = SolmeNo.Resources.ResStrings.FAILURE;
                    cInsertSalesQuote.Add(cInsertSalesQuoteerror);

                    return cInsertSalesQuote;
                }


                SolmeNo.ESN_Customer oShipToCustomer;
                // A blank ship-to number reuses the bill-to customer object; a supplied one must
                // resolve, or the request fails with SHIPTO_CUSTOMER_NUMBER_NOT_ON_FILE.
                if (String.IsNullOrWhiteSpace(shipToCustomerNumber)) {
                    oShipToCustomer = oBillToCustomer;
                }
                else {
                    oShipToCustomer = SolmeNo.CustomerUtils.GetCustomer(shipToCustomerNumber);

                    if (oShipToCustomer == null) {
                        insertSalesQuote cInsertSalesQuoteerror = new insertSalesQuote();
                        cInsertSalesQuoteerror.StatusDescription = SolmeNo.Resources.ResErrors.SHIPTO_CUSTOMER_NUMBER_NOT_ON_FILE;
                        cInsertSalesQuoteerror.Status = SolmeNo.Resources.ResStrings.FAILURE;
                        cInsertSalesQuote.Add(cInsertSalesQuoteerror);
                        return cInsertSalesQuote;
                    }
                }

                // The bill-to ID is looked up from the CustomerNumber stored on the loaded record
                // rather than from the raw argument.
                nBillToID = SolmeNo.CustomerUtils.GetBillToIDForCustomer(oBillToCustomer.CustomerNumber);

                // DateTime.MinValue is the default value of DateTime, so it is taken to mean no
                // quote date was supplied and is replaced by the server's local current time.
                if (quoteDate != DateTime.MinValue) {
                    quoteDate = quoteDate;
                }
                else {
                    quoteDate = DateTime.Now;
                }

                // "(Next)" is passed to CreateSalesQuote as a placeholder, and the real number is
                // read back later from oInsertQuoteResponse.OrderNumber. A supplied number is
                // replaced by whatever EnsureUniqueQuoteNumber returns.
                if (String.IsNullOrWhiteSpace(quoteNumber)) {
                    quoteNumber = "(Next)";
                }
                else {
                    quoteNumber = SalesUtils.EnsureUniqueQuoteNumber(quoteNumber);
                }

                // Source is checked after the customer lookups, so a missing or unknown customer
                // is reported before a missing source.
                if (String.IsNullOrWhiteSpace(source)) {
                    insertSalesQuote cInsertSalesQuoteerror = new insertSalesQuote();
                    cInsertSalesQuoteerror.StatusDescription = SolmeNo.Resources.ResErrors.SOURCE_IS_REQUIRED;
                    cInsertSalesQuoteerror.Status = SolmeNo.Resources.ResStrings.FAILURE;
                    cInsertSalesQuote.Add(cInsertSalesQuoteerror);
                    return cInsertSalesQuote;
                }

                SolmeNo.ESN_Equipment oAsset = null;
                Boolean bAssetIDNotFound = false;

                // The asset is optional and a failed lookup does not stop the request. The flag
                // records that an ID was supplied, so that together with a null oAsset the final
                // success message can say the order was created without equipment.
                if (!String.IsNullOrWhiteSpace(assetID)) {
                    bAssetIDNotFound = true;

                    oAsset = SolmeNo.EquipmentUtils.GetEquipment(assetID);
                }

                // Keys are matched case-insensitively through ToUpper, and unknown keys are
                // ignored. A repeated key overwrites the earlier value. Boolean options are true
                // only when the value lowercases to "true", so "True" or "TRUE" enable them and
                // "yes" or "1" do not; a null value on those keys throws in ToLower and ends in
                // the catch block.
                if (additionalParameters != null && additionalParameters.Count > 0) {
                    for (int i = 0; i < additionalParameters.Count; ++i) {
                        switch (additionalParameters[i].Key.ToUpper()) {
                            case "CREATESALESORDER": {
                                    bCreateSalesOrder = additionalParameters[i].Value.ToLower() == "true";
                                    break;
                                }
                            case "CREATEPURCHASEORDER": {
                                    bCreatePurchaseOrder = additionalParameters[i].Value.ToLower() == "true";
                                    break;
                                }
                            case "VENDORNUMBER": {
                                    sPONumber = additionalParameters[i].Value;
                                    break;
                                }
                            case "ORDERTYPE": {
                                    sOrderNumber = additionalParameters[i].Value;
                                    break;
                                }
                            case "SHIPPINGADDRESSOVERRIDE": {
                                    bOverrideShipToAddress = additionalParameters[i].Value.ToLower() == "true";
                                    break;
                                }
                            case "ADDITIONALSHIPPINGNAME": {
                                    sShipToName = additionalParameters[i].Value;
                                    break;
                                }
                            case "ADDITIONALSHIPPINGADDRESS": {
                                    sShipToAddress = additionalParameters[i].Value;
                                    break;
                                }
                            case "ADDITIONALSHIPPINGCITY": {
                                    sShipToCity = additionalParameters[i].Value;
                                    break;
                                }
                            case "ADDITIONALSHIPPINGSTATE": {
                                    sShipToState = additionalParameters[i].Value;
                                    break;
                                }
                            case "ADDITIONALSHIPPINGZIP": {
                                    sShipToZip = additionalParameters[i].Value;
                                    break;
                                }

                            case "ADDITIONALSHIPPINGCOUNTRY": {
                                    sShipToCountry = additionalParameters[i].Value;
                                    break;
                                }
                        }
                    }
                }

                // The order type is validated only when a sales order is requested. A blank code
                // keeps nOrderTypeID at 0, while an unknown code, reported by
                // GetActiveSalesOrderTypeIDForCode as IDNull, fails the whole request before
                // anything is saved.
                if (bCreateSalesOrder) {
                    if (!String.IsNullOrWhiteSpace(sOrderNumber)) {
                        nOrderTypeID = new SolmeNo.pipUtils().GetActiveSalesOrderTypeIDForCode(sOrderNumber);
                        if (nOrderTypeID == DG.DB.Utils.Basic.IDNull) {
                            insertSalesQuote cInsertSalesQuoteerror = new insertSalesQuote();
                            cInsertSalesQuoteerror.StatusDescription = SolmeNo.Resources.ResErrors.INVALID_ORDER_TYPE;
                            cInsertSalesQuoteerror.Status = SolmeNo.Resources.ResStrings.FAILURE;
                            cInsertSalesQuote.Add(cInsertSalesQuoteerror);
                            return cInsertSalesQuote;
                        }
                    }
                }

                // Asking for a purchase order without a sales order only adds a warning. The flag
                // stays set, so vendor validation and the cost-override check below still run, but
                // the purchase order is attempted only inside the sales-order branch.
                if (bCreatePurchaseOrder && !bCreateSalesOrder) {
                    sWarnings.Append((sWarnings.Length > 0 ? System.Environment.NewLine : "") + SolmeNo.Resources.ResErrors.PO_NOT_CREATED_AS_SO_NOT_REQUESTED);
                }
                // Vendor problems never fail the request: a missing or unknown vendor adds a
                // warning and clears bCreatePurchaseOrder, so no purchase order is attempted or
                // reported.
                if (bCreatePurchaseOrder)
                {
                    if (sPONumber != null && sPONumber.Length > 0)
                    {
                        SolmeNo.ESN_Vendor oVendor = SolmeNo.APUtils.GetVendor(sPONumber);
                        if (oVendor == null)
                        {
                            sWarnings.Append((sWarnings.Length > 0 ? System.Environment.NewLine : "") + SolmeNo.Resources.ResErrors.PO_NOT_CREATED_AS_INVALID_VENDOR);
                            bCreatePurchaseOrder = false;
                        }
                        else
                        {
                            nVendorID = oVendor.VendorID;
                        }
                    }
                    else
                    {
                        sWarnings.Append((sWarnings.Length > 0 ? System.Environment.NewLine : "") + SolmeNo.Resources.ResErrors.PO_NOT_CREATED_AS_NO_VENDOR_SUPPLIED);
                        bCreatePurchaseOrder = false;
                    }
                }

                // This single order object is used for the quote, then the sales order, then the
                // purchase order; fields such as QuoteID, SONumber, VendorID and Description are
                // changed between those calls.
                SolmeNo.ESN_SalesOrder oSalesOrder = new SolmeNo.ESN_SalesOrder();

                oSalesOrder.Customer = oBillToCustomer;
                oSalesOrder.BillToCustomerID = nBillToID;
                oSalesOrder.ShipToCustomer = oShipToCustomer;
                oSalesOrder.QuoteDate = quoteDate;
                oSalesOrder.QuoteNumber = quoteNumber;
                oSalesOrder.PONumber = customerPONumber;

                // The description wraps the request source between dashes; later steps prepend
                // further text to this value instead of replacing it.
                oSalesOrder.Description = "---" + SolmeNo.Resources.ResStrings.SOURCE_OF_SALES_QUOTE + source + "---";

                if (!String.IsNullOrWhiteSpace(notes)) {
                    oSalesOrder.PrimaryNote = notes;
                }

                // The bill-to customer's default warehouse becomes the order's warehouse and is
                // used to pick each line's default bin.
                nWarehouseID = oBillToCustomer.GetDefaultWarehouse();
                oSalesOrder.DefaultWarehouseID = nWarehouseID;
                oSalesOrder.OrderTypeID = nOrderTypeID;
                // Sum of all line quantities, checked after the loop. For example, lines of 0 and
                // 0 give 0 and the request is rejected, while 0 and 3 give 3 and it goes ahead. An
                // empty quoteDetails array also gives 0, and a null array throws in foreach and is
                // reported through the catch block.
                double dblTotalQuantity = 0;
                decimal price_OverrideValue = Convert.ToDecimal(0);
                decimal cost_OverrideValue = Convert.ToDecimal(0);
                Boolean priceShouldOverride = false;
                Boolean costShouldOverride = false;
                SolmeNo.ESN_Item oItem = null;
                // Lines are checked one at a time and the first bad line returns a FAILURE.
                // Nothing is saved until CreateSalesQuote runs after the loop, so a rejected line
                // never leaves a partial quote.
                foreach (var l_QuoteItemData in quoteDetails) {
                    if (!String.IsNullOrWhiteSpace(l_QuoteItemData.itemId)) {
                        oItem = SolmeNo.ItemUtils.GetItem(l_QuoteItemData.itemId);
                    }
                    else {
                        insertSalesQuote cInsertSalesQuoteerror = new insertSalesQuote();
                        cInsertSalesQuoteerror.StatusDescription = SolmeNo.Resources.ResErrors.ITEM_ID_IS_REQUIRED;
                        cInsertSalesQuoteerror.Status = SolmeNo.Resources.ResStrings.FAILURE;
                        cInsertSalesQuote.Add(cInsertSalesQuoteerror);
                        return cInsertSalesQuote;
                    }

                    // oItem is declared outside the loop but reassigned on every pass before this
                    // check, since a blank item ID returns, so an item from an earlier line is
                    // never reused.
                    if (oItem == null) {
                        insertSalesQuote cInsertSalesQuoteerror = new insertSalesQuote();
                        cInsertSalesQuoteerror.StatusDescription = SolmeNo.Resources.ResErrors.ITEM_ID_NOT_ON_FILE + ": " + l_QuoteItemData.itemId;
                        cInsertSalesQuoteerror.Status = SolmeNo.Resources.ResStrings.FAILURE;
                        cInsertSalesQuote.Add(cInsertSalesQuoteerror);
                        return cInsertSalesQuote;
                    }

                    // Overrides are reset for each line so a price or cost given on one line does
                    // not carry into the next.
                    price_OverrideValue = Convert.ToDecimal(0);
                    priceShouldOverride = false;

                    cost_OverrideValue = Convert.ToDecimal(0);
                    costShouldOverride = false;

                    // Per-line options use the same case-insensitive key matching.
                    // Convert.ToDecimal parses with the current culture, so a value that does not
                    // parse throws and fails the whole request through the catch block.
                    if (l_QuoteItemData.aAdditionalParameters != null && l_QuoteItemData.aAdditionalParameters.Count > 0) {
                        for (int i = 0; i < l_QuoteItemData.aAdditionalParameters.Count; ++i) {
                            switch (l_QuoteItemData.aAdditionalParameters[i].Key.ToUpper()) {
                                case "PRICEOVERRIDE": {
                                        price_OverrideValue = Convert.ToDecimal(l_QuoteItemData.aAdditionalParameters[i].Value);
                                        priceShouldOverride = true;
                                        break;
                                    }
                                case "COSTOVERRIDE": {
                                        cost_OverrideValue = Convert.ToDecimal(l_QuoteItemData.aAdditionalParameters[i].Value);
                                        costShouldOverride = true;
                                        break;
                                    }
                            }
                        }
                    }

                    // A negative override price rejects the request; zero is accepted as an
                    // override.
                    if (priceShouldOverride) {
                        if (price_OverrideValue < 0) {
                            insertSalesQuote cInsertSalesQuoteerror = new insertSalesQuote();
                            cInsertSalesQuoteerror.StatusDescription = SolmeNo.Resources.ResErrors.NEGATIVE_OVERRIDE_PRICE;
                            cInsertSalesQuoteerror.Status = SolmeNo.Resources.ResStrings.FAILURE;
                            cInsertSalesQuote.Add(cInsertSalesQuoteerror);
                            return cInsertSalesQuote;
                        }
                    }

                    // A negative override cost is rejected only while bCreatePurchaseOrder is
                    // still set; otherwise the value is copied onto the line unchecked.
                    if (bCreatePurchaseOrder && costShouldOverride) {
                        if (cost_OverrideValue < 0) {
                            insertSalesQuote cInsertSalesQuoteerror = new insertSalesQuote();
                            cInsertSalesQuoteerror.StatusDescription = SolmeNo.Resources.ResErrors.NEGATIVE_OVERRIDE_COST;
                            cInsertSalesQuoteerror.Status = SolmeNo.Resources.ResStrings.FAILURE;
                            cInsertSalesQuote.Add(cInsertSalesQuoteerror);
                            return cInsertSalesQuote;
                        }
                    }

                    // A negative quantity rejects the request and names the item. Zero is accepted
                    // per line and adds nothing to the total.
                    if (l_QuoteItemData.orderQuantity < 0) {
                        insertSalesQuote cInsertSalesQuoteerror = new insertSalesQuote();
                        cInsertSalesQuoteerror.StatusDescription = SolmeNo.Resources.ResErrors.NEGATIVE_ORDER_QUANTITY_CANNOT_BE_PROCESSED + ": " + l_QuoteItemData.itemId;
                        cInsertSalesQuoteerror.Status = SolmeNo.Resources.ResStrings.FAILURE;
                        cInsertSalesQuote.Add(cInsertSalesQuoteerror);
                        return cInsertSalesQuote;
                    }
                    // Notes longer than 1024 characters are cut to their first 1020 characters
                    // plus "...", giving 1023. For a 1500-character note the warning replaces ITEM
                    // with the item code and [LENGTH] with 1500 formatted with group separators
                    // for the current culture.
                    if (!String.IsNullOrWhiteSpace(l_QuoteItemData.lineItemNotes) && l_QuoteItemData.lineItemNotes.Length > 1024) {
                        sWarnings.Append((sWarnings.Length > 0 ? System.Environment.NewLine : "") + SolmeNo.Resources.ResErrors.SALES_ORDER_LINE_ITEM_NOTE_TRUNCATED.Replace("ITEM", oItem.Item).Replace("[LENGTH]", l_QuoteItemData.lineItemNotes.Length.ToString("N0")));
                        l_QuoteItemData.lineItemNotes = l_QuoteItemData.lineItemNotes.Substring(0, 1020) + "...";
                    }

                    // Set inside the loop, so the header override is applied only when at least
                    // one line is processed; the same values are written on each pass.
                    oSalesOrder.OverrideShipToAddress = bOverrideShipToAddress;
                    if (bOverrideShipToAddress) {
                        oSalesOrder.ShipToName = sShipToName;
                        oSalesOrder.ShipToAddress = sShipToAddress;
                        oSalesOrder.ShipToCity = sShipToCity;
                        oSalesOrder.ShipToState = sShipToState;
                        oSalesOrder.ShipToZip = sShipToZip;
                        oSalesOrder.ShipToCountry = sShipToCountry;
                    }

                    SolmeNo.ESN_SalesOrderItem oSalesOrderItem = new SolmeNo.ESN_SalesOrderItem();
                    oSalesOrderItem.ItemID = oItem.ItemID;
                    // The quantity is converted to double for the line item, and the same value is
                    // added to the running total.
                    oSalesOrderItem.Quantity = (double)l_QuoteItemData.orderQuantity;
                    oSalesOrderItem.ItemDescription = oItem.Description;

                    dblTotalQuantity += oSalesOrderItem.Quantity;


                    // The one asset from the request is attached to every line; with no asset
                    // found the line gets ID 0 and a null number.
                    oSalesOrderItem.EquipmentID = oAsset != null ? oAsset.EquipmentID : 0;
                    oSalesOrderItem.EquipmentNumber = oAsset != null ? oAsset.EquipmentNumber : null;

                    // Each line's bin is the item's default bin for the order's default warehouse
                    // chosen above.
                    nBinID = oItem.GetDefaultBinForWarehouse(oSalesOrder.DefaultWarehouseID);
                    oSalesOrderItem.DetailBinID = nBinID;

                    if (!String.IsNullOrWhiteSpace(l_QuoteItemData.lineItemNotes)) {
                        oSalesOrderItem.LineItemNotes = l_QuoteItemData.lineItemNotes;
                    }

                    // Override values are always copied; the matching flags say whether they
                    // apply, and when not given the value is 0 with the flag false.
                    oSalesOrderItem.priceOverride = price_OverrideValue;
                    oSalesOrderItem.OverridePrice = priceShouldOverride;
                    oSalesOrderItem.CostOverride = cost_OverrideValue;
                    oSalesOrderItem.OverrideCost = costShouldOverride;

                    oSalesOrder.Items.Add(oSalesOrderItem);
                }

                // At least one line must have a positive quantity; otherwise nothing is created.
                if (dblTotalQuantity == 0) {
                    insertSalesQuote cInsertSalesQuoteerror = new insertSalesQuote();
                    cInsertSalesQuoteerror.StatusDescription = SolmeNo.Resources.ResErrors.AT_LEAST_ONE_ITEM_MUST_HAVE_QUANTITY_GREATER_THAN_ZERO;
                    cInsertSalesQuoteerror.Status = SolmeNo.Resources.ResStrings.FAILURE;
                    cInsertSalesQuote.Add(cInsertSalesQuoteerror);
                    return cInsertSalesQuote;
                }

                // The quote is saved once here. Every later step, and the final status, depends on
                // this response.
                SolmeNo.InsertOrderResponse oInsertQuoteResponse = oSalesOrder.CreateSalesQuote(userid);

                // A sales order is attempted only when the quote was saved and CreateSalesOrder
                // was requested.
                if (oInsertQuoteResponse.IsSuccess && bCreateSalesOrder) {
                    SolmeNo.InsertOrderResponse oInsertOrderResponse;

                    // If the customer requires a PO and none was sent, the blanket PO is used.
                    // Without a blanket PO the request stops with status FAILURE. The quote
                    // already exists, so its number and the warnings are returned.
                    if (String.IsNullOrWhiteSpace(customerPONumber) && oBillToCustomer.RequirePONumber) {
                        if (String.IsNullOrWhiteSpace(oBillToCustomer.BlanketPO)) {
                            insertSalesQuote cInsertSalesQuoteerror = new insertSalesQuote();
                            cInsertSalesQuoteerror.StatusDescription = SolmeNo.Resources.ResErrors.PO_NUMBER_IS_REQUIRED + (sWarnings.Length > 0 ? System.Environment.NewLine + sWarnings.ToString() : "");
                            cInsertSalesQuoteerror.Status = SolmeNo.Resources.ResStrings.FAILURE;
                            cInsertSalesQuoteerror.QuoteNumber = oInsertQuoteResponse.OrderNumber;
                            cInsertSalesQuote.Add(cInsertSalesQuoteerror);
                            return cInsertSalesQuote;
                        }
                        else {
                            // The blanket PO replaces the local variable and the order's PO number.
                            customerPONumber = oBillToCustomer.BlanketPO;
                            oSalesOrder.PONumber = customerPONumber;
                        }
                    }

                    // The order is linked to the saved quote by its ID and generated number, and
                    // "(Next)" asks for a new sales order number.
                    oSalesOrder.QuoteID = oInsertQuoteResponse.OrderID;
                    oSalesOrder.QuoteNumber = oInsertQuoteResponse.OrderNumber;
                    // The quote number is prepended to the description, giving
                    // SOURCE_OF_SALES_ORDER, then the quote number, " - ", then the original
                    // dashed source text.
                    oSalesOrder.Description = SolmeNo.Resources.ResStrings.SOURCE_OF_SALES_ORDER + oInsertQuoteResponse.OrderNumber + " - " + oSalesOrder.Description;
                    oSalesOrder.SONumber = "(Next)";

                    oInsertOrderResponse = oSalesOrder.CreateSalesOrder(userid);

                    // A purchase order is attempted only after the sales order succeeded, and the
                    // new order number is saved first because the response variable is reused
                    // below.
                    if (oInsertOrderResponse.IsSuccess) {
                        sSONumber = oInsertOrderResponse.OrderNumber;

                        if (bCreatePurchaseOrder) {
                            oSalesOrder.SONumber = oInsertOrderResponse.OrderNumber;
                            oSalesOrder.VendorID = nVendorID;
                            // Another prefix is added in front, so the purchase order's
                            // description holds the purchase order prefix, the sales order prefix
                            // and the original source text in that order.
                            oSalesOrder.Description = SolmeNo.Resources.ResStrings.SOURCE_OF_PURCHASE_ORDER + oInsertOrderResponse.OrderNumber + " - " + oSalesOrder.Description;

                            oInsertOrderResponse = oSalesOrder.CreatePurchaseOrder(userid);

                            if (oInsertOrderResponse.IsSuccess) {
                                sPurOrderNumber = oInsertOrderResponse.OrderNumber;
                            }
                            else {
                                // A failed purchase order only adds a warning; the quote and sales
                                // order are still reported with SUCCESS.
                                sWarnings.Append((sWarnings.Length > 0 ? System.Environment.NewLine : string.Empty) + "Failed to create Purchase Order: " + oInsertOrderResponse.ResponseMessage);
                            }
                        }
                    }
                    else {
                        // A failed sales order becomes a warning rather than a failure, since the
                        // quote already exists.
                        sWarnings.Append((sWarnings.Length > 0 ? System.Environment.NewLine : string.Empty) + "Failed to create Sales Order: " + oInsertOrderResponse.ResponseMessage);

                        if (bCreatePurchaseOrder) {
                            // No separator test is needed here because the line above has just
                            // made sWarnings non-empty; clearing the flag keeps
                            // PurchaseOrderNumber out of the result.
                            sWarnings.Append(System.Environment.NewLine + "Purchase Order not created because Sales Order creation failed.");
                            bCreatePurchaseOrder = false;
                        }
                    }
                }

                // The final Status depends only on whether the quote was saved, not on the sales
                // or purchase order outcome.
                if (oInsertQuoteResponse.IsSuccess) {

                    insertSalesQuote cInsertSalesQuoteerror = new insertSalesQuote();
                    // The equipment message is added only when an asset ID was supplied but not
                    // found; any warnings follow it.
                    cInsertSalesQuoteerror.StatusDescription = (bAssetIDNotFound && oAsset == null ? System.Environment.NewLine + SolmeNo.Resources.ResErrors.EQUIPMENT_INVALID_ORDER_CREATED_WITHOUT_EQUIPMENT : string.Empty) + (sWarnings.Length > 0 ? sWarnings.ToString() : "");
                    cInsertSalesQuoteerror.Status = SolmeNo.Resources.ResStrings.SUCCESS;
                    cInsertSalesQuoteerror.QuoteNumber = oInsertQuoteResponse.OrderNumber;

                    // Extra numbers are returned as key/value pairs, and each key is added only
                    // when that document was actually created.
                    cInsertSalesQuoteerror.AdditionalParameters = new List<System.Collections.Generic.KeyValuePair<string, string>>();
                    if (bCreateSalesOrder && sSONumber != null) {
                        cInsertSalesQuoteerror.AdditionalParameters.Add(new System.Collections.Generic.KeyValuePair<string, string>("SalesOrderNumber", sSONumber));
                    }
                    if (bCreatePurchaseOrder && sPurOrderNumber != null) {
                        cInsertSalesQuoteerror.AdditionalParameters.Add(new System.Collections.Generic.KeyValuePair<string, string>("PurchaseOrderNumber", sPurOrderNumber));
                    }

                    cInsertSalesQuote.Add(cInsertSalesQuoteerror);
                }
                else {
                    // On quote failure the response message is returned with any warnings, along
                    // with whatever order number the response carries.
                    insertSalesQuote cInsertSalesQuoteerror = new insertSalesQuote();
                    cInsertSalesQuoteerror.StatusDescription = oInsertQuoteResponse.ResponseMessage + (sWarnings.Length > 0 ? sWarnings.ToString() : "");
                    cInsertSalesQuoteerror.Status = SolmeNo.Resources.ResStrings.FAILURE;
                    cInsertSalesQuoteerror.QuoteNumber = oInsertQuoteResponse.OrderNumber;
                    cInsertSalesQuote.Add(cInsertSalesQuoteerror);
                }
                // The connection is closed in the finally block on every path.

            }
            catch (Exception ex) {
                // Any exception in the try block, including rights validation and lookups, becomes
                // a FAILURE entry with the exception message.
                insertSalesQuote cInsertSalesQuoteerror = new insertSalesQuote();
                cInsertSalesQuoteerror.Status = SolmeNo.Resources.ResStrings.FAILURE;
                cInsertSalesQuoteerror.StatusDescription = ex.Message;
                cInsertSalesQuote.Add(cInsertSalesQuoteerror);
            }
            finally {
                // Runs on every exit from the try block, including the early validation returns,
                // so the connection is closed on each of those paths.
                SolmeNo.DBUtils.CloseConnection();
            }

            return cInsertSalesQuote;                  
        }
        #endregion

        #region GetUserList
        /// <summary>
        /// Returns all active users ordered by user ID, each with a preferred name.
        /// </summary>
        public GetUserList GetUserList(string pgmid, string userid, string password, string dataBaseInstance, List<KeyValuePair<string, string>> additionalParameters) {

            String DefaultDataBaseInstance = ConfigurationManager.AppSettings["DefaultDataBaseInstance"];

            String sDataBaseInstance = String.IsNullOrWhiteSpace(dataBaseInstance) ? DefaultDataBaseInstance : dataBaseInstance;
            GetUserList cGetUserList = new GetUserList();

            try {
                SolmeNo.DBUtils.ValidateRights(new SolmeNo.AuthInfo() { User = userid, CompanyID = sDataBaseInstance, Password = password, Version = "8.5.0" }, "GetUserList", (int)SolmeNo.DBUtils.RightsCode.ViewRights, true);

                // The LEFT JOIN keeps users that have no agent row; ISNULL then falls back to the
                // user's UserName when there is no agent or no PrefFullName.
                var userListCmdText = new SQLString(
                    "SELECT " +
                        "u.UserID AS UserName, " +
                        "ISNULL(a.PrefFullName, u.UserName) AS PrefName " +
                        "FROM CoUsers u LEFT JOIN ShAgents a ON u.UserID=a.UserID " +
                        "WHERE u.Active=1 ORDER BY u.UserID");

                Results userList;

                // One result entry is built and reported with SUCCESS even when the query returns
                // false, in which case UserInfoList is left unset.
                var getUserListReturn = new getUserList();

                // ExecuteSQLStringWithRs reports success as a bool and hands back the result set;
                // rows are read with HasMoreRecords and MoveNext.
                if (Connection.ExecuteSQLStringWithRs(userListCmdText, out userList)) {
                    var userInfoList = new USERINFOLIST();

                    while (userList.HasMoreRecords()) {
                        var userInfo = new userInfo();

                        userInfo.UserName = userList.FieldValueString("UserName");
                        userInfo.PreferredName = userList.FieldValueString("PrefName");

                        userInfoList.Add(userInfo);

                        userList.MoveNext();
                    }

                    getUserListReturn.UserInfoList = userInfoList;
                }

                // The results are closed whether or not the query succeeded.
                Connection.CloseResults(userList);

                // The connection is closed inside the try before the status is set, and again in
                // the catch block if an exception occurs.
                SolmeNo.DBUtils.CloseConnection();

                getUserListReturn.Status = SolmeNo.Resources.ResStrings.SUCCESS;
                cGetUserList.Add(getUserListReturn);
            }
            catch (Exception ex) {
                // The exception is logged at debug level and its message returned in a FAILURE
                // entry.
                _oLog.Debug(ex.Message);
                SolmeNo.DBUtils.CloseConnection();
                getUserList getUserListReturn = new getUserList();
                getUserListReturn.Status = SolmeNo.Resources.ResStrings.FAILURE;
                getUserListReturn.StatusDescription = ex.Message;

                cGetUserList.Add(getUserListReturn);
            }

            return cGetUserList;
        }
        #endregion

        #region GetUser
        /// <summary>
        /// Looks up one user by user ID and returns name, email, active flag and agent details,
        /// with manager and sales rep data in AdditionalParameters.
        /// </summary>
        public GetUser GetUser(string pgmid, string userid, string password, string dataBaseInstance, string userName, List<KeyValuePair<string, string>> additionalParameters) {
            String DefaultDataBaseInstance = ConfigurationManager.AppSettings["DefaultDataBaseInstance"];

            String sDataBaseInstance = String.IsNullOrWhiteSpace(dataBaseInstance) ? DefaultDataBaseInstance : dataBaseInstance;

            GetUser cGetUser = new GetUser();

            try {
                SolmeNo.DBUtils.ValidateRights(new SolmeNo.AuthInfo() { User = userid, CompanyID = sDataBaseInstance, Password = password, Version = "8.5.0" }, "GetUser", (int)SolmeNo.DBUtils.RightsCode.ViewRights, true);

                Results userInfoRs;

                // A blank user name is rejected before any query runs.
                if (String.IsNullOrWhiteSpace(userName)) {
                    getUserInfo getUserInfo1 = new getUserInfo();

                    getUserInfo1.Status = SolmeNo.Resources.ResStrings.FAILURE;
                    getUserInfo1.StatusDescription = SolmeNo.Resources.ResErrors.USER_NAME_IS_REQUIRED;
                    cGetUser.Add(getUserInfo1);

                    return cGetUser;
                }
                // userName is bound to [@UserID] through SQLString. Left joins add the agent row,
                // the sales rep whose ID equals the agent ID, and a second agent row for the
                // manager so the manager's AgentNumber can be returned; missing rows give nulls.
                var userCmdText = new SQLString(
                    "SELECT " +
                        "u.UserID AS UserName, " +
                        "a.FirstName, " +
                        "a.LastName, " +
                        "a.PrefFullName AS PrefName, " +
                        "a.Email, " +
                        "u.Active, " +
                        "a.ManagerID, " +
                        "ars.Active AS IsSalesRep , " +
                        "a.AgentNumber as EmployeeNumber, " +
                        "a.IsManager, " +
                        "shamngr.AgentNumber AS ManagersNumber " +
                        "FROM CoUsers u " +
                        "LEFT JOIN ShAgents a ON u.UserID = a.UserID " +
                        "LEFT JOIN ARSalesReps ars on ars.SalesRepID = a.AgentID " +
                        "LEFT JOIN ShAgents shamngr on shamngr.AgentID = a.ManagerID " +
                        "WHERE u.UserID=[@UserID]", userName);

                getUserInfo oUserInfo = new getUserInfo();

                // Only the first row is read. If no row is found, the failure result is built in
                // the else branch and added.
                if (Connection.ExecuteSQLStringWithRs(userCmdText, out userInfoRs)) {
                    oUserInfo.UserName = userInfoRs.FieldValueString("UserName");
                    // UserName and Active come from CoUsers, which is the base table of the query.
                    oUserInfo.Active = userInfoRs.FieldValueBool("Active");

                    // Agent-based fields are set only when non-null, so a user without an agent
                    // row keeps the defaults of these properties.
                    if (!userInfoRs.FieldValueIsNull("FirstName")) {
                        oUserInfo.FirstName = userInfoRs.FieldValueString("FirstName");
                    }

                    if (!userInfoRs.FieldValueIsNull("LastName")) {
                        oUserInfo.LastName = userInfoRs.FieldValueString("LastName");
                    }

                    if (!userInfoRs.FieldValueIsNull("PrefName")) {
                        oUserInfo.PreferredName = userInfoRs.FieldValueString("PrefName");
                    }

                    if (!userInfoRs.FieldValueIsNull("Email")) {
                        oUserInfo.EmailAddress = userInfoRs.FieldValueString("Email");
                    }
                    // The NZ-prefixed readers are used for the left-joined manager, sales rep and
                    // agent columns. Convert.ToString on a bool gives "True" or "False".
                    oUserInfo.AdditionalParameters = new List<KeyValuePair<string, string>>() { 
                        new KeyValuePair<string, string>() { Key = "IsManager", Value = Convert.ToString(userInfoRs.NZFieldValueBool("IsManager")) },
                        new KeyValuePair<string, string>() { Key = "ManagersNumber", Value = userInfoRs.NZFieldValueString("ManagersNumber") },
                        new KeyValuePair<string, string>() { Key = "IsSalesRep", Value = Convert.ToString(userInfoRs.NZFieldValueBool("IsSalesRep")) },
                        new KeyValuePair<string, string>() { Key = "EmployeeNumber", Value = userInfoRs.NZFieldValueString("EmployeeNumber") } 
                    };

                    oUserInfo.Status = SolmeNo.Resources.ResStrings.SUCCESS;
                    cGetUser.Add(oUserInfo);
                }
                else {
                    // The failure path reuses oUserInfo, so one entry is added whichever branch
                    // runs.
                    oUserInfo.Status = SolmeNo.Resources.ResStrings.FAILURE;
                    oUserInfo.StatusDescription = SolmeNo.Resources.ResStrings.USER_NOT_FOUND;
                    cGetUser.Add(oUserInfo);
                }

                // Results are closed on both branches before the connection is closed.
                Connection.CloseResults(userInfoRs);

                SolmeNo.DBUtils.CloseConnection();
            }
            catch (Exception ex) {
                _oLog.Debug(ex.Message);
                SolmeNo.DBUtils.CloseConnection();
                getUserInfo getUserInfo = new getUserInfo();
                getUserInfo.Status = SolmeNo.Resources.ResStrings.FAILURE;
                getUserInfo.StatusDescription = ex.Message;

                cGetUser.Add(getUserInfo);
            }

            return cGetUser;
        }
        #endregion
        
        #region TALVIVEXSaveUserGridSettings
        /// <summary>
        /// Saves one agent's grid view settings by passing them to the DHD_SaveUserGridSettings
        /// stored procedure.
        /// </summary>
        public TALVIVEXSaveUserGridSettings TALVIVEXSaveUserGridSettings(string pgmid
                                                                    , string userid
                                                                    , string password
                                                                    , string dataBaseInstance
                                                                    , string agentNumber
                                                                    , Boolean showMyTicketsOnly
                                                                    , string filteredQueueNames
                                                                    , string sortFields
                                                                    , string sortDirections
                                                                    , string groups
                                                                    , List<KeyValuePair<string, string>> additionalParameters) {

            string DefaultDataBaseInstance = ConfigurationManager.AppSettings["DefaultDataBaseInstance"];

            String sDataBaseInstance = String.IsNullOrWhiteSpace(dataBaseInstance) ? DefaultDataBaseInstance : dataBaseInstance;
            TALVIVEXSaveUserGridSettings cTALVIVEXSaveUserGridSettings = new TALVIVEXSaveUserGridSettings();

            try {
                SolmeNo.DBUtils.ValidateRights(new SolmeNo.AuthInfo() { User = userid, CompanyID = sDataBaseInstance, Password = password, Version = "8.5.0" }, "TALVIVEXSaveUserGridSettings", (int)SolmeNo.DBUtils.RightsCode.ViewRights, true);

                // The agent number is required and is checked before any command is built.
                if (String.IsNullOrWhiteSpace(agentNumber)) {
                    talviVexSaveUserGridSettings cTALVIVEXSaveUserGridSettings1 = new talviVexSaveUserGridSettings();
                    cTALVIVEXSaveUserGridSettings1.Status = SolmeNo.Resources.ResStrings.FAILURE;
                    cTALVIVEXSaveUserGridSettings1.StatusDescription = SolmeNo.Resources.ResErrors.AGENT_NUMBER_IS_REQUIRED;
                    cTALVIVEXSaveUserGridSettings.Add(cTALVIVEXSaveUserGridSettings1);
                    return cTALVIVEXSaveUserGridSettings;
                }

                Command oCommand = new Command();
                oCommand.SetProcedure("[DHD_SaveUserGridSettings]");
                oCommand.AddString("@AgentNumber", agentNumber);
                oCommand.AddBool("@ShowMyTicketsOnly", showMyTicketsOnly);
                // Null strings are passed as empty strings, so the procedure receives "" rather
                // than a null for each optional text setting.
                oCommand.AddString("@FilteredQueueNames", filteredQueueNames == null ? "" : filteredQueueNames);
                oCommand.AddString("@SortFields", sortFields == null ? "" : sortFields);
                oCommand.AddString("@SortDirections", sortDirections == null ? "" : sortDirections);
                oCommand.AddString("@Groups", groups == null ? "" : groups);

                // No return value is checked; SUCCESS is reported unless ExecuteCommand throws.
                Connection.ExecuteCommand(oCommand);

                talviVexSaveUserGridSettings cTALVIVEXSaveUserGridSettings2 = new talviVexSaveUserGridSettings();
                cTALVIVEXSaveUserGridSettings2.Status = SolmeNo.Resources.ResStrings.SUCCESS;
                cTALVIVEXSaveUserGridSettings.Add(cTALVIVEXSaveUserGridSettings2);
            }
            catch (Exception ex) {
                // Exceptions are logged at debug level and reported as FAILURE; the finally block
                // still closes the connection.
                _oLog.Debug(ex.Message);
                talviVexSaveUserGridSettings cTALVIVEXSaveUserGridSettings2 = new talviVexSaveUserGridSettings();
                cTALVIVEXSaveUserGridSettings2.Status = SolmeNo.Resources.ResStrings.FAILURE;
                cTALVIVEXSaveUserGridSettings2.StatusDescription = ex.Message;

                cTALVIVEXSaveUserGridSettings.Add(cTALVIVEXSaveUserGridSettings2);
            }
            finally {
                SolmeNo.DBUtils.CloseConnection();
            }

            return cTALVIVEXSaveUserGridSettings;
        }
        #endregion

        #region TALVIVEXSaveUserGridColumnSettings
        /// <summary>
        /// Saves the settings of one grid column for an agent per call through the
        /// DHD_SaveUserGridColumnSettings stored procedure.
        /// </summary>
        public TALVIVEXSaveUserGridColumnSettings TALVIVEXSaveUserGridColumnSettings(string pgmid
                                                                                , string userid
                                                                                , string password
                                                                                , string dataBaseInstance
                                                                                , string agentNumber
                                                                                , int sortOrder
                                                                                , string resourceID
                                                                                , Boolean pinned
                                                                                , Boolean visible
                                                                                , int width
                                                                                , List<KeyValuePair<string, string>> additionalParameters) {

            string DefaultDataBaseInstance = ConfigurationManager.AppSettings["DefaultDataBaseInstance"];

            String sDataBaseInstance = String.IsNullOrWhiteSpace(dataBaseInstance) ? DefaultDataBaseInstance : dataBaseInstance;
            TALVIVEXSaveUserGridColumnSettings cTALVIVEXSaveUserGridColumnSettings = new TALVIVEXSaveUserGridColumnSettings();

            try {
                SolmeNo.DBUtils.ValidateRights(new SolmeNo.AuthInfo() { User = userid, CompanyID = sDataBaseInstance, Password = password, Version = "8.5.0" }, "TALVIVEXSaveUserGridColumnSettings", (int)SolmeNo.DBUtils.RightsCode.ViewRights, true);

                // The agent number is required; other values are sent as given.
                if (String.IsNullOrWhiteSpace(agentNumber)) {
                    talviVexSaveUserGridColumnSettings cTALVIVEXSaveUserGridColumnSettings1 = new talviVexSaveUserGridColumnSettings();
                    cTALVIVEXSaveUserGridColumnSettings1.Status = SolmeNo.Resources.ResStrings.FAILURE;
                    cTALVIVEXSaveUserGridColumnSettings1.StatusDescription = SolmeNo.Resources.ResErrors.AGENT_NUMBER_IS_REQUIRED;
                    cTALVIVEXSaveUserGridColumnSettings.Add(cTALVIVEXSaveUserGridColumnSettings1);
                    return cTALVIVEXSaveUserGridColumnSettings;
                }

                Command oCommand = new Command();
                oCommand.SetProcedure("[DHD_SaveUserGridColumnSettings]");
                oCommand.AddString("@AgentNumber", agentNumber);
                oCommand.AddInt("@SortOrder", sortOrder);
                // A null resource ID is sent as an empty string; the integer and boolean settings
                // are passed unchanged.
                oCommand.AddString("@ResourceID", resourceID == null ? "" : resourceID);
                oCommand.AddBool("@Pinned", pinned);
                oCommand.AddBool("@Visible", visible);
                oCommand.AddInt("@Width", width);

                // As with the grid settings, success means only that ExecuteCommand did not throw.
                Connection.ExecuteCommand(oCommand);

                talviVexSaveUserGridColumnSettings cTALVIVEXSaveUserGridColumnSettings2 = new talviVexSaveUserGridColumnSettings();
                cTALVIVEXSaveUserGridColumnSettings2.Status = SolmeNo.Resources.ResStrings.SUCCESS;
                cTALVIVEXSaveUserGridColumnSettings.Add(cTALVIVEXSaveUserGridColumnSettings2);
            }
            catch (Exception ex) {
                _oLog.Debug(ex.Message);
                talviVexSaveUserGridColumnSettings cTALVIVEXSaveUserGridColumnSettings2 = new talviVexSaveUserGridColumnSettings();
                cTALVIVEXSaveUserGridColumnSettings2.Status = SolmeNo.Resources.ResStrings.FAILURE;
                cTALVIVEXSaveUserGridColumnSettings2.StatusDescription = ex.Message;

                cTALVIVEXSaveUserGridColumnSettings.Add(cTALVIVEXSaveUserGridColumnSettings2);
            }
            finally {
                SolmeNo.DBUtils.CloseConnection();
            }

            return cTALVIVEXSaveUserGridColumnSettings;
        }
        #endregion

        #region TALVIVEXGetUserGridSettings
        /// <summary>
        /// Loads an agent's grid settings and column settings from DHD_GetUserGridSettings, which
        /// returns two result sets.
        /// </summary>
        public TALVIVEXGetUserGridSettings TALVIVEXGetUserGridSettings(string pgmid, string userid, string password, string dataBaseInstance, string agentNumber, List<KeyValuePair<string, string>> additionalParameters) {
            string DefaultDataBaseInstance = ConfigurationManager.AppSettings["DefaultDataBaseInstance"];

            String sDataBaseInstance = String.IsNullOrWhiteSpace(dataBaseInstance) ? DefaultDataBaseInstance : dataBaseInstance;

            TALVIVEXGetUserGridSettings cTALVIVEXGetUserGridSettings = new TALVIVEXGetUserGridSettings();
            // The single result entry starts as SUCCESS and is added before the try, so the early
            // return, the catch block and the normal path all update this same object instead of
            // adding another.
            talviVexGetUserGridSettings talviVexGetUserGridSettings = new talviVexGetUserGridSettings();
            talviVexGetUserGridSettings.Status = SolmeNo.Resources.ResStrings.SUCCESS;
            talviVexGetUserGridSettings.StatusDescription = string.Empty;
            //Default Status, add object so error is reported (if needed)
            cTALVIVEXGetUserGridSettings.Add(talviVexGetUserGridSettings);

            try {
                SolmeNo.DBUtils.ValidateRights(new SolmeNo.AuthInfo() { User = userid, CompanyID = sDataBaseInstance, Password = password, Version = "8.5.0" }, "TALVIVEXGetUserGridSettings", (int)SolmeNo.DBUtils.RightsCode.ViewRights, true);

                // A blank agent number turns the existing entry into a FAILURE and returns before
                // the procedure runs.
                if (String.IsNullOrWhiteSpace(agentNumber)) {
                    talviVexGetUserGridSettings.Status = SolmeNo.Resources.ResStrings.FAILURE;
                    talviVexGetUserGridSettings.StatusDescription = SolmeNo.Resources.ResErrors.AGENT_NUMBER_IS_REQUIRED;
                    return cTALVIVEXGetUserGridSettings;
                }

                Command oCommand = new Command();
                oCommand.SetProcedure("[DHD_GetUserGridSettings]");
                oCommand.AddString("@AgentNumber", agentNumber);

                Results ErrorsRs;


                // Only the first row of the first result set is read; if there is none, the header
                // fields keep their defaults and the status stays SUCCESS.
                if (Connection.ExecuteCommandWithRs(oCommand, out ErrorsRs)) {
                    if (ErrorsRs.HasMoreRecords()) {
                        talviVexGetUserGridSettings.ShowMyTicketsOnly = ErrorsRs.FieldValueBool("ShowMyTicketsOnly");
                        talviVexGetUserGridSettings.FilteredQueueNames = ErrorsRs.NZFieldValueString("FilteredQueueNames");
                        talviVexGetUserGridSettings.SortFields = ErrorsRs.NZFieldValueString("SortFields");
                        talviVexGetUserGridSettings.SortDirections = ErrorsRs.NZFieldValueString("SortDirections");
                        talviVexGetUserGridSettings.Groups = ErrorsRs.NZFieldValueString("Groups");
                        ErrorsRs.MoveNext();
                    }
                    // Moves to the second result set, which holds one row per saved column.
                    ErrorsRs.NextResults();

                    TALVIVEXGetUserGridSettingsColumns talviVexGetUserGridSettingsColumns = new TALVIVEXGetUserGridSettingsColumns();
                    while (ErrorsRs.HasMoreRecords()) {
                        talviVexGetUserGridSettingsColumns talviVexGetUserGridSettingsColumn = new talviVexGetUserGridSettingsColumns();
                        // SortOrder and Width are read as integers and returned as strings.
                        talviVexGetUserGridSettingsColumn.SortOrder = ErrorsRs.FieldValueInt("SortOrder").ToString();
                        talviVexGetUserGridSettingsColumn.ResourceID = ErrorsRs.FieldValueString("ResourceID");
                        talviVexGetUserGridSettingsColumn.Pinned = ErrorsRs.FieldValueBool("Pinned");
                        talviVexGetUserGridSettingsColumn.Visible = ErrorsRs.FieldValueBool("Visible");
                        talviVexGetUserGridSettingsColumn.Width = ErrorsRs.FieldValueInt("Width").ToString();

                        talviVexGetUserGridSettingsColumns.Add(talviVexGetUserGridSettingsColumn);

                        ErrorsRs.MoveNext();
                    }
                    // ColumnSettings is always assigned here, so an agent with no saved columns
                    // gets an empty collection.
                    talviVexGetUserGridSettings.ColumnSettings = talviVexGetUserGridSettingsColumns;

                    talviVexGetUserGridSettings.Status = SolmeNo.Resources.ResStrings.SUCCESS;

                }
                else {
                    // The status stays SUCCESS here, with NO_DATA_RETURNED as the description.
                    talviVexGetUserGridSettings.StatusDescription = SolmeNo.Resources.ResErrors.NO_DATA_RETURNED;
                }

                // Results are closed after either branch.
                Connection.CloseResults(ErrorsRs);
            }
            catch (Exception ex) {
                // An exception overwrites the entry added before the try with FAILURE and the
                // exception message.
                _oLog.Debug(ex.Message);
                talviVexGetUserGridSettings.Status = SolmeNo.Resources.ResStrings.FAILURE;
                talviVexGetUserGridSettings.StatusDescription = ex.Message;
            }
            finally {
                // The connection is closed on every exit, including the early return for a blank
                // agent number.
                SolmeNo.DBUtils.CloseConnection();
            }

            return cTALVIVEXGetUserGridSettings;
        }
        #endregion
        #endregion Standard Methods
    }
}
