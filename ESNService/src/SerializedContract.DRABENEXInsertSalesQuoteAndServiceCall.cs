/*
 * Implements two service operations on a partial contract class: one creates a sales quote and can
 * chain a sales order and a purchase order from it, and the other inserts a service call. Both
 * resolve the database instance, call ValidateRights before any lookup, and then turn
 * caller-supplied numbers into records or IDs. Each validation failure writes a FAILURE status and
 * description into the response and returns at once. Both call CloseConnection in a finally block,
 * so it runs after early returns as well. The quote path also gathers non-fatal warnings in a
 * StringBuilder and adds them to the final status text, while the call path reports through one
 * Call entry created before its try block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.ServiceModel;
using System.Data;
using System.Reflection;

namespace PriviLix.GARBERO.ESNService
{
    public partial class SerializedContract : ISerializedContract
    {

        #region Sales quote API methods

        /// <summary>
        /// Builds the quote in fixed stages: read options, check rights, resolve equipment, resolve
        /// bill-to and ship-to customers, settle the PO and vendor rules, build the header and
        /// lines, then create records. Each path adds exactly one entry to the response before
        /// returning: a validation failure, the outcome of quote creation, or a caught exception.
        /// No record is written until every line has passed validation, so a bad line leaves
        /// nothing behind.
        /// </summary>
        public DRABENEXInsertSalesQuote DRABENEXInsertSalesQuote(string pgmid, string userid, string password, string dataBaseInstance, string billToCustomerNumber,
                                                             string shipToCustomerNumber, DateTime quoteDate, DateTime orderDate, string quoteNumber, string PONumber,
                                                             string assetID, string Make, string Model, string SerialNumber,
                                                             string notes, string source, bool substituteItemFromPurchaseHistory,
                                                             FMAQuoteItemData[] quoteDetails, List<KeyValuePair<string, string>> additionalParameters)
        {
            // Create database connection and responder.
            string dBInstance = (string.IsNullOrWhiteSpace(dataBaseInstance) ? System.Configuration.ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance);
            // The response collection returned on every path, including the catch path.
            DRABENEXInsertSalesQuote qIRp = new DRABENEXInsertSalesQuote();

            // Any exception thrown in the body becomes a single FAILURE entry carrying the
            // exception message, instead of propagating to the service caller.
            try
            {
                // Starting Sales Order Processing

                // Parse AdditionalParameters into typed variables
                bool createSalesOrderFromQuote = false;
                // Options arrive in two passes over additionalParameters: the equipment and
                // customer options are read here, and the order, PO and vendor options are read
                // after the customer and source checks.
                bool createPurchaseOrder = false;
                string quoteNumberByUs = null;
                string vendorNumber = null;
                string salesOrderNumber = null;
                string purchaseOrderNumber = null;
                // Stays 0 unless the vendor lookup below succeeds; the purchase order step uses
                // it.
                int vendorID = 0;
                bool useAssetCustomers = false;
                bool useSerialHinting = false;

                if (additionalParameters != null && additionalParameters.Count > 0)
                {
                    for (int i = 0; i < additionalParameters.Count; i++)
                    {
                        // Keys are upper-cased, so "useAssetCustomers" and "USEASSETCUSTOMERS"
                        // match alike. Unknown keys are ignored, and when a key repeats, the last
                        // value wins.
                        switch (additionalParameters[i].Key.ToUpper())
                        {
                            case "USEASSETCUSTOMERS":
                                // A flag is true only when its value lower-cases to "true", so
                                // "TRUE" counts but "1" or "yes" leave it false.
                                useAssetCustomers = (additionalParameters[i].Value.ToLower() == "true");
                                break;
                            case "USESERIALHINTING":
                                useSerialHinting = (additionalParameters[i].Value.ToLower() == "true");
                                break;
                        }
                    }
                }
                // Collects warnings that do not stop the quote. Each append adds a newline only
                // when text is already present, so the messages end up one per line with no
                // leading break.
                StringBuilder sb = new StringBuilder();

                // Rights are checked before any equipment or customer lookup. If the check throws,
                // the outer catch turns that into the single FAILURE entry.
                SolmeNo.DBUtils.ValidateRights(new SolmeNo.AuthInfo()
                {
                    User = userid,
                    CompanyID = dBInstance,
                    Password = password,
                    Version = "8.5.0",
                },
                                                "DRABENEXInsertSalesQuote", 1, true);

                //Fetch the equipment to get the customer.
                //First look for customer.
                if (useAssetCustomers && string.IsNullOrWhiteSpace(assetID) && string.IsNullOrWhiteSpace(SerialNumber))
                {
                    // When customers must come from the asset, an asset ID or serial number is
                    // required; Make and Model alone are rejected here even though they could
                    // drive an equipment search below.
                    drabeNexInsertSalesQuote qIRqip = new drabeNexInsertSalesQuote();
                    qIRqip.StatusDescription = SolmeNo.Resources.ResErrors.PROVIDE_EQUIPMENT_IDENTIFIER_TO_OBTAIN_CUSTOMER;
                    qIRqip.Status = SolmeNo.Resources.ResStrings.FAILURE;
                    qIRp.Add(qIRqip);
                    return qIRp;
                }

                // Equipment is resolved by precedence: a non-blank assetID wins, and otherwise any
                // of Make, Model or SerialNumber goes to FindDistinctEquipment.
                // foundSomethingToLookFor records that an identifier was given, so a success with
                // no equipment can carry a warning.
                SolmeNo.ESN_Equipment oEquipment = null;
                bool foundSomethingToLookFor = false;
                if (!string.IsNullOrWhiteSpace(assetID))
                {
                    foundSomethingToLookFor = true;
                    oEquipment = SolmeNo.EquipmentUtils.GetEquipment(assetID);
                }
                else
                {
                    if (!string.IsNullOrWhiteSpace(Make) || !string.IsNullOrWhiteSpace(Model) || !string.IsNullOrWhiteSpace(SerialNumber))
                    {
                        foundSomethingToLookFor = true;
                        oEquipment = SolmeNo.EquipmentUtils.FindDistinctEquipment(Make, Model, SerialNumber);
                    }
                }
                // The serial-number fallback runs only after the earlier lookup left oEquipment
                // null, which includes an assetID that matched nothing. Unlike those lookups, a
                // miss here ends the request with a failure.
                if (oEquipment == null && useSerialHinting && !string.IsNullOrWhiteSpace(SerialNumber))
                {
                    SolmeNo.ESN_EquipmentBySerial oES = new SolmeNo.ESN_EquipmentBySerial();
                    oES = SolmeNo.EquipmentUtils.MustFindEquipmentBySerial(SerialNumber);
                    if (oES == null)
                    {
                        drabeNexInsertSalesQuote qIR = new drabeNexInsertSalesQuote();
                        qIR.StatusDescription = SolmeNo.Resources.ResErrors.EQUIPMENT_RECORD_DOES_NOT_EXIST;
                        qIR.Status = SolmeNo.Resources.ResStrings.FAILURE;
                        qIRp.Add(qIR);
                        return qIRp;
                    }
                    else
                    {
                        // The serial lookup yields only an equipment number, so the full equipment
                        // record is fetched again by that number.
                        oEquipment = SolmeNo.EquipmentUtils.GetEquipment(oES.EquipmentNumber);
                    }
                }

                string equipmentIdentifier = string.Empty;

                //If we got here we know that our attempt to find the customer has doen a no-hit or we have found a customer
                //We've also fetched the equipment record.
                if (useAssetCustomers && oEquipment == null)
                {
                    // Asset customers can only be found through equipment, so without a resolved
                    // record the customer cannot be determined.
                    drabeNexInsertSalesQuote qIR = new drabeNexInsertSalesQuote();
                    qIR.StatusDescription = SolmeNo.Resources.ResErrors.UNABLE_TO_DETERMINE_CUSTOMER_FROM_EQUIPMENT;
                    qIR.Status = SolmeNo.Resources.ResStrings.FAILURE;
                    qIRp.Add(qIR);
                    return qIRp;
                }

                // The raw assetID is kept as a fallback, but the asset-customer lookups below run
                // only when equipment has resolved, so there they always receive the equipment
                // record's number.
                if (oEquipment != null)
                {
                    equipmentIdentifier = oEquipment.EquipmentNumber;
                }
                else
                {
                    equipmentIdentifier = assetID;
                }

                SolmeNo.ESN_Customer oBillToCustomer = null;
                SolmeNo.ESN_Customer oShipToCustomer;

                // The bill-to customer comes either from the asset's bill-to mapping or from
                // billToCustomerNumber. Outside asset mode that number is mandatory.
                if (useAssetCustomers)
                {
                    SolmeNo.ESN_AssetCustomer assetCustomer = new SolmeNo.ESN_AssetCustomer();
                    assetCustomer = SolmeNo.EquipmentUtils.FindBillToAssetCustomer(equipmentIdentifier);
                    oBillToCustomer = SolmeNo.CustomerUtils.GetCustomer(assetCustomer.CustomerNumber);
                }
                else
                {
                    if (!string.IsNullOrWhiteSpace(billToCustomerNumber))
                    {
                        oBillToCustomer = SolmeNo.CustomerUtils.GetCustomer(billToCustomerNumber);
                    }
                    else
                    {
                        drabeNexInsertSalesQuote qIR = new drabeNexInsertSalesQuote();
                        qIR.StatusDescription = SolmeNo.Resources.ResErrors.CUSTOMER_NUMBER_IS_REQUIRED;
                        qIR.Status = SolmeNo.Resources.ResStrings.FAILURE;
                        qIRp.Add(qIR);
                        return qIRp;
                    }
                }

                // Covers both a customer number that is not on file and an asset mapping that
                // points to a missing customer.
                if (oBillToCustomer == null)
                {
                    drabeNexInsertSalesQuote qIR = new drabeNexInsertSalesQuote();
                    qIR.StatusDescription = SolmeNo.Resources.ResErrors.CUSTOMER_NUMBER_NOT_ON_FILE;
                    qIR.Status = SolmeNo.Resources.ResStrings.FAILURE;
                    qIRp.Add(qIR);
                    return qIRp;
                }

                //OK, now we Have the bill to customer. Let's see the shipping customer
                if (useAssetCustomers)
                {
                    // In asset mode the ship-to customer comes from a separate lookup than the
                    // bill-to one, so the two can differ for the same equipment.
                    SolmeNo.ESN_AssetCustomer assetCustomer = new SolmeNo.ESN_AssetCustomer();
                    assetCustomer = SolmeNo.EquipmentUtils.FindAssetCustomer(equipmentIdentifier);
                    oShipToCustomer = SolmeNo.CustomerUtils.GetCustomer(assetCustomer.CustomerNumber);
                }
                else
                {
                    if (!string.IsNullOrWhiteSpace(shipToCustomerNumber))
                    {
                        // An explicitly supplied ship-to number must exist. Only an omitted number
                        // falls back to the bill-to customer.
                        oShipToCustomer = SolmeNo.CustomerUtils.GetCustomer(shipToCustomerNumber);
                        if (oShipToCustomer == null)
                        {
                            drabeNexInsertSalesQuote qIR = new drabeNexInsertSalesQuote();
                            qIR.StatusDescription = SolmeNo.Resources.ResErrors.SHIPTO_CUSTOMER_NUMBER_NOT_ON_FILE;
                            qIR.Status = SolmeNo.Resources.ResStrings.FAILURE;
                            qIRp.Add(qIR);
                            return qIRp;
                        }
                    }
                    else
                    {
                        // With no ship-to number, goods ship to the bill-to customer.
                        oShipToCustomer = oBillToCustomer;
                    }
                }
                // The bill-to ID is looked up by customer number and stored separately from the
                // customer object on the header.
                int billToCustomerID = SolmeNo.CustomerUtils.GetBillToIDForCustomer(oBillToCustomer.CustomerNumber);
                // Date may or may not be included, generate if not.
                DateTime quoteDateU;
                // DateTime.MinValue, the default for an unset DateTime, means the caller sent no
                // date, so the local current time is used instead.
                if (quoteDate != DateTime.MinValue)
                {
                    quoteDateU = quoteDate;
                }
                else
                {
                    quoteDateU = System.DateTime.Now;
                }
                // Quote number may or may not be included, generate if not.
                if (string.IsNullOrWhiteSpace(quoteNumber))
                {
                    // "(Next)" is sent as the quote number when none is supplied. The number
                    // actually assigned is taken from the creation response.
                    quoteNumberByUs = "(Next)";
                }
                else
                {
                    // A supplied number passes through EnsureUniqueQuoteNumber before use. The
                    // response reports whatever number quote creation returns.
                    quoteNumberByUs = SolmeNo.SalesUtils.EnsureUniqueQuoteNumber(quoteNumber);
                }

                // Try to gather "Source", if available on every request.
                if (string.IsNullOrWhiteSpace(source))
                {
                    // Source is checked only after the customer lookups, so a customer error is
                    // reported ahead of a missing source. The source text becomes part of the
                    // header Description.
                    drabeNexInsertSalesQuote qIR = new drabeNexInsertSalesQuote();
                    qIR.StatusDescription = SolmeNo.Resources.ResErrors.SOURCE_IS_REQUIRED;
                    qIR.Status = SolmeNo.Resources.ResStrings.FAILURE;
                    qIRp.Add(qIR);
                    return qIRp;
                }
                // For sales quotes and orders, allow callers to request this, check for it.
                if (additionalParameters != null && additionalParameters.Count > 0)
                {
                    // Second pass, for the sales order, purchase order and vendor options.
                    // VENDORNUMBER is taken verbatim, and only its key is matched
                    // case-insensitively.
                    for (int i = 0; i < additionalParameters.Count; i++)
                    {
                        switch (additionalParameters[i].Key.ToUpper())
                        {
                            case "CREATESALESORDER":
                                createSalesOrderFromQuote = (additionalParameters[i].Value.ToLower() == "true");
                                break;
                            case "CREATEPURCHASEORDER":
                                createPurchaseOrder = (additionalParameters[i].Value.ToLower() == "true");
                                break;
                            case "VENDORNUMBER":
                                vendorNumber = additionalParameters[i].Value;
                                break;
                        }
                    }
                }

                // Check specifically for the case when PO required and PO number not sent in.
                if (createSalesOrderFromQuote && string.IsNullOrWhiteSpace(PONumber) && oBillToCustomer.RequirePONumber)
                {
                    // PO number is required - but, do we have a blanket PO Number?
                    if (string.IsNullOrWhiteSpace(oBillToCustomer.BlanketPO))
                    {
                        // A PO number is enforced only when a sales order will be created and the
                        // bill-to customer requires one. A customer blanket PO fills the gap; with
                        // no blanket PO, the request fails.
                        drabeNexInsertSalesQuote qIR = new drabeNexInsertSalesQuote();
                        qIR.StatusDescription = SolmeNo.Resources.ResErrors.PO_NUMBER_IS_REQUIRED;
                        qIR.Status = SolmeNo.Resources.ResStrings.FAILURE;
                        qIRp.Add(qIR);
                        return qIRp;
                    }
                    else
                    {
                        // Overwrites the parameter, so the blanket PO flows into the header below.
                        PONumber = oBillToCustomer.BlanketPO;
                    }
                }
                // If PO Requested, SO must also be created - flip createPurchaseOrder off and add note.
                if (createPurchaseOrder && !createSalesOrderFromQuote)
                {
                    // A purchase order needs a sales order. For example, CREATEPURCHASEORDER=true
                    // with CREATESALESORDER absent drops the PO request, adds this note, and still
                    // creates the quote.
                    sb.Append((sb.Length > 0 ? Environment.NewLine : "") + SolmeNo.Resources.ResErrors.PO_NOT_CREATED_AS_SO_NOT_REQUESTED);
                    createPurchaseOrder = false;
                }

                // Check to see if vendor number is valid before creating the SO
                if (createPurchaseOrder)
                {
                    // The vendor is checked before anything is created. A missing or unknown
                    // vendor only cancels the purchase order, with a note; the quote and sales
                    // order still proceed.
                    if (vendorNumber != null && vendorNumber.Length > 0)
                    {
                        SolmeNo.ESN_Vendor oVendor = SolmeNo.APUtils.GetVendor(vendorNumber);
                        if (oVendor == null)
                        {
                            sb.Append((sb.Length > 0 ? Environment.NewLine : "") + SolmeNo.Resources.ResErrors.PO_NOT_CREATED_AS_INVALID_VENDOR);
                            createPurchaseOrder = false;
                        }
                        else
                        {
                            // Kept for the purchase order step, which sets it on the header.
                            vendorID = oVendor.VendorID;
                        }
                    }
                    else
                    {
                        sb.Append((sb.Length > 0 ? Environment.NewLine : "") + SolmeNo.Resources.ResErrors.PO_NOT_CREATED_AS_NO_VENDOR_SUPPLIED);
                        createPurchaseOrder = false;
                    }
                }

                // Create order header object
                SolmeNo.ESN_SalesOrder oSalesOrder = new SolmeNo.ESN_SalesOrder();
                // One header object serves the quote, the sales order and the purchase order in
                // turn. Later steps modify it in place rather than copying it.
                oSalesOrder.Customer = oBillToCustomer;
                oSalesOrder.BillToCustomerID = billToCustomerID;
                oSalesOrder.ShipToCustomer = oShipToCustomer;
                oSalesOrder.QuoteDate = quoteDateU;
                oSalesOrder.QuoteNumber = quoteNumberByUs;
                oSalesOrder.PONumber = PONumber;
                // The Description is wrapped in "---" markers around the source label and value.
                // The sales order and purchase order steps later prefix it further.
                oSalesOrder.Description = "---" + SolmeNo.Resources.ResStrings.SOURCE_OF_SALES_QUOTE + source + "---";
                if (!string.IsNullOrWhiteSpace(notes))
                {
                    oSalesOrder.PrimaryNote = notes;
                }
                // The bill-to customer's default warehouse is set here, before the lines are
                // built, because each line's bin is looked up for this warehouse.
                oSalesOrder.DefaultWarehouseID = oBillToCustomer.GetDefaultWarehouse();

                // Sums the line quantities so that an order whose lines are all zero can be
                // rejected after the loop.
                double totalQty = 0;
                // Create detail lines.
                foreach (FMAQuoteItemData oiSp in quoteDetails)
                {
                    // Need to look for inventory item using itemId or OEMNumber, depending
                    // on value of substituteItemFromPurchaseHistory
                    SolmeNo.ESN_Item oItem = null;

                    // If "Utilize Most Recent Purchase", then OEM Number must
                    // be provided.
                    if (substituteItemFromPurchaseHistory && string.IsNullOrWhiteSpace(oiSp.OEMNumber) ||
                        !substituteItemFromPurchaseHistory && string.IsNullOrWhiteSpace(oiSp.itemId) &&
                        string.IsNullOrWhiteSpace(oiSp.OEMNumber))
                    {
                        // Either side of the outer condition implies OEMNumber is blank, so
                        // entering this block always returns OEM_NUMBER_REQUIRED. With
                        // substitution an OEM number is mandatory; without it, an itemId or an OEM
                        // number suffices.
                        if (string.IsNullOrWhiteSpace(oiSp.OEMNumber))
                        {
                            drabeNexInsertSalesQuote qIR = new drabeNexInsertSalesQuote();
                            qIR.StatusDescription = SolmeNo.Resources.ResErrors.OEM_NUMBER_REQUIRED;
                            qIR.Status = SolmeNo.Resources.ResStrings.FAILURE;
                            qIRp.Add(qIR);
                            return qIRp;
                        }
                    }

                    // Logic for how to determine item.
                    if (substituteItemFromPurchaseHistory)
                    {
                        // Find in Customer Item Sales History only.
                        oItem = SolmeNo.ItemUtils.GetPreviousItemByOEMNumber(oiSp.OEMNumber, oBillToCustomer.CustomerID);
                        // With substitution, the item must appear in this bill-to customer's
                        // purchase history for the OEM number. The message fills its [OEMNUMBER]
                        // and [CUSTOMER] placeholders from the line and the customer.
                        if (oItem == null)
                        {
                            drabeNexInsertSalesQuote qIR = new drabeNexInsertSalesQuote();
                            qIR.StatusDescription =
                                SolmeNo.Resources.ResErrors.NO_ITEM_SALES_HISTORY.Replace("[OEMNUMBER]",
                                                                                  oiSp.OEMNumber).Replace(
                                                                                      "[CUSTOMER]",
                                                                                      oBillToCustomer.CustomerNumber);
                            qIR.Status = SolmeNo.Resources.ResStrings.FAILURE;
                            qIRp.Add(qIR);
                            return qIRp;
                        }
                    }
                    else
                    {
                        // Without substitution, a non-blank itemId takes precedence, and the OEM
                        // lookup is used only when itemId is blank.
                        if (string.IsNullOrWhiteSpace(oiSp.itemId))
                        {
                            try
                            {
                                // Exceptions from the OEM lookup are caught here and returned as
                                // this line's FAILURE entry, carrying the exception message.
                                oItem = SolmeNo.ItemUtils.GetItemByOEMNumber(oiSp.OEMNumber);
                                if (oItem == null)
                                {
                                    drabeNexInsertSalesQuote qIR = new drabeNexInsertSalesQuote();
                                    qIR.StatusDescription = SolmeNo.Resources.ResErrors.NO_ITEM_FOR_OEM_NUMBER.Replace(
                                        "[OEMNUMBER]", oiSp.OEMNumber);
                                    qIR.Status = SolmeNo.Resources.ResStrings.FAILURE;
                                    qIRp.Add(qIR);
                                    return qIRp;
                                }
                            }
                            catch (Exception ex)
                            {
                                drabeNexInsertSalesQuote qIREx = new drabeNexInsertSalesQuote();
                                qIREx.StatusDescription = ex.Message;
                                qIREx.Status = SolmeNo.Resources.ResStrings.FAILURE;
                                qIRp.Add(qIREx);
                                return qIRp;
                            }
                        }
                        else
                        {
                            // A direct item ID that matches nothing fails the whole request, just
                            // as the OEM paths do.
                            oItem = SolmeNo.ItemUtils.GetItem(oiSp.itemId);
                            if (oItem == null)
                            {
                                drabeNexInsertSalesQuote qIR = new drabeNexInsertSalesQuote();
                                qIR.StatusDescription = SolmeNo.Resources.ResErrors.ITEM_COULD_NOT_BE_FOUND;
                                qIR.Status = SolmeNo.Resources.ResStrings.FAILURE;
                                qIRp.Add(qIR);
                                return qIRp;
                            }
                        }
                    }

                    // Item fetch logic done. Check order qty
                    if (oiSp.orderQuantity < 0)
                    {
                        // Negative quantities are rejected, but a zero quantity on a single line
                        // is allowed. The message appends itemId, which is blank when the item was
                        // found by OEM number.
                        drabeNexInsertSalesQuote qIR = new drabeNexInsertSalesQuote();
                        qIR.StatusDescription = SolmeNo.Resources.ResErrors.NEGATIVE_ORDER_QUANTITY_CANNOT_BE_PROCESSED +
                                                ": " + oiSp.itemId;
                        qIR.Status = SolmeNo.Resources.ResStrings.FAILURE;
                        qIRp.Add(qIR);
                        return qIRp;
                    }

                    // Notes longer than 1024 characters are cut to 1020 characters plus "...". For
                    // example, 1500 characters become 1023, and the warning reports the original
                    // length formatted with "N0", such as "1,500". The truncation is written back
                    // into the caller's line object.
                    if (!string.IsNullOrWhiteSpace(oiSp.lineItemNotes) && oiSp.lineItemNotes.Length > 1024)
                    {
                        sb.Append((sb.Length > 0 ? Environment.NewLine : "") + SolmeNo.Resources.ResErrors.SALES_ORDER_LINE_ITEM_NOTE_TRUNCATED.Replace("ITEM", oItem.Item).Replace("[LENGTH]", oiSp.lineItemNotes.Length.ToString("N0")));
                        oiSp.lineItemNotes = oiSp.lineItemNotes.Substring(0, 1020) + "...";
                    }
                    SolmeNo.ESN_SalesOrderItem oSI = new SolmeNo.ESN_SalesOrderItem();
                    oSI.ItemID = oItem.ItemID;
                    oSI.Quantity = (double)oiSp.orderQuantity; // Must fit double
                    oSI.ItemDescription = oItem.Description;
                    totalQty += oSI.Quantity;
                    // Every line carries the resolved equipment when there is one, and otherwise
                    // ID 0 and a null number.
                    oSI.EquipmentID = (oEquipment != null ? oEquipment.EquipmentID : 0);
                    oSI.EquipmentNumber = (oEquipment != null ? oEquipment.EquipmentNumber : null);
                    // The bin depends on the header's default warehouse, which is why that
                    // warehouse was set before the loop.
                    oSI.DetailBinID = oItem.GetDefaultBinForWarehouse(oSalesOrder.DefaultWarehouseID);
                    if (!string.IsNullOrWhiteSpace(oiSp.lineItemNotes))
                    {
                        oSI.LineItemNotes = oiSp.lineItemNotes;
                    }
                    oSalesOrder.Items.Add(oSI);
                }
                // Since negative quantities were rejected, the total is zero only when every line
                // is zero or quoteDetails has no elements. For example, two lines of quantity 0
                // end here.
                if (totalQty == 0)
                {
                    drabeNexInsertSalesQuote qIR = new drabeNexInsertSalesQuote();
                    qIR.StatusDescription = SolmeNo.Resources.ResErrors.AT_LEAST_ONE_ITEM_MUST_HAVE_QUANTITY_GREATER_THAN_ZERO;
                    qIR.Status = SolmeNo.Resources.ResStrings.FAILURE;
                    qIRp.Add(qIR);
                    return qIRp;
                }

                // Create sales quote record first.
                SolmeNo.InsertOrderResponse oQuoteResp = oSalesOrder.CreateSalesQuote(userid);
                if (oQuoteResp.IsSuccess && createSalesOrderFromQuote)
                {
                    // The quote's ID and assigned number are copied onto the reused header to link
                    // the sales order to the quote. SONumber "(Next)" takes the next number, as
                    // with quotes.
                    oSalesOrder.QuoteID = oQuoteResp.OrderID;
                    oSalesOrder.QuoteNumber = oQuoteResp.OrderNumber;
                    oSalesOrder.Description = SolmeNo.Resources.ResStrings.SOURCE_OF_SALES_ORDER + oQuoteResp.OrderNumber + " - " + oSalesOrder.Description;
                    oSalesOrder.SONumber = "(Next)";
                    SolmeNo.InsertOrderResponse oSalesOrderdResp = oSalesOrder.CreateSalesOrder(userid);

                    // A sales order failure does not change the overall status, which depends only
                    // on the quote.
                    if (oSalesOrderdResp.IsSuccess)
                    {
                        salesOrderNumber = oSalesOrderdResp.OrderNumber;
                        // If creating both SO and PO, do this now.
                        if (createPurchaseOrder)
                        {
                            // The purchase order reuses the same header, now carrying the sales
                            // order number and vendor. Its Description gains a second prefix on
                            // top of the sales order one.
                            oSalesOrder.SONumber = oSalesOrderdResp.OrderNumber;
                            oSalesOrder.VendorID = vendorID;
                            oSalesOrder.Description = SolmeNo.Resources.ResStrings.SOURCE_OF_PURCHASE_ORDER + oSalesOrderdResp.OrderNumber + " - " + oSalesOrder.Description;
                            // The response variable is reused, so from here it holds the purchase
                            // order result.
                            oSalesOrderdResp = oSalesOrder.CreatePurchaseOrder(userid);
                            if (oSalesOrderdResp.IsSuccess)
                            {
                                purchaseOrderNumber = oSalesOrderdResp.OrderNumber;
                            }
                            else
                            {
                                // A failed purchase order is only noted. purchaseOrderNumber stays
                                // null, so no PurchaseOrderNumber is returned.
                                sb.Append((sb.Length > 0 ? Environment.NewLine : string.Empty) + "Failed to create Purchase Order: " + oSalesOrderdResp.ResponseMessage);
                            }
                        }
                    }
                    else
                    {
                        // The sales order failure is noted, and the pending purchase order is
                        // cancelled because it depends on that sales order.
                        sb.Append((sb.Length > 0 ? Environment.NewLine : string.Empty) + "Failed to create Sales Order: " + oSalesOrderdResp.ResponseMessage);
                        if (createPurchaseOrder)
                        {
                            sb.Append(Environment.NewLine + "Purchase Order not created because Sales Order creation failed.");
                            createPurchaseOrder = false;
                        }

                    }
                }

                // Success or failure is decided solely by quote creation. Sales order and purchase
                // order problems appear only as notes.
                if (oQuoteResp.IsSuccess)
                {
                    // All good, return result. Return original quote number, even if altered by us.
                    drabeNexInsertSalesQuote qIR = new drabeNexInsertSalesQuote();
                    // The equipment warning appears only when an identifier was given but no
                    // equipment resolved, which can happen only outside asset mode. It starts with
                    // a newline, and any collected notes follow directly.
                    qIR.StatusDescription = (foundSomethingToLookFor && oEquipment == null ? Environment.NewLine + SolmeNo.Resources.ResErrors.EQUIPMENT_INVALID_ORDER_CREATED_WITHOUT_EQUIPMENT : string.Empty) + (sb.Length > 0 ? sb.ToString() : string.Empty);
                    qIR.Status = SolmeNo.Resources.ResStrings.SUCCESS;
                    qIR.SalesQuoteNumber = oQuoteResp.OrderNumber;
                    // Only created documents are reported. For example, a successful quote and
                    // sales order add just SalesOrderNumber.
                    qIR.AdditionalParameters = new List<System.Collections.Generic.KeyValuePair<string, string>>();
                    if (createSalesOrderFromQuote && salesOrderNumber != null)
                    {
                        qIR.AdditionalParameters.Add(new System.Collections.Generic.KeyValuePair<string, string>("SalesOrderNumber", salesOrderNumber));
                    }
                    if (createPurchaseOrder && purchaseOrderNumber != null)
                    {
                        qIR.AdditionalParameters.Add(new System.Collections.Generic.KeyValuePair<string, string>("PurchaseOrderNumber", purchaseOrderNumber));
                    }
                    qIRp.Add(qIR);
                }
                else
                {
                    drabeNexInsertSalesQuote qIR = new drabeNexInsertSalesQuote();
                    // The quote failure message and the collected notes are concatenated with no
                    // separator between them. Any number the response carries is still passed
                    // back.
                    qIR.StatusDescription = oQuoteResp.ResponseMessage + (sb.Length > 0 ? sb.ToString() : string.Empty);
                    qIR.Status = SolmeNo.Resources.ResStrings.FAILURE;
                    qIR.SalesQuoteNumber = oQuoteResp.OrderNumber;
                    qIRp.Add(qIR);
                }
            }
            catch (Exception ex)
            {
                // Catches anything thrown in the body, including from lookups and record creation,
                // and reports it as a single FAILURE entry.
                drabeNexInsertSalesQuote qIREx = new drabeNexInsertSalesQuote();
                qIREx.Status = SolmeNo.Resources.ResStrings.FAILURE;
                qIREx.StatusDescription = ex.Message;

                qIRp.Add(qIREx);
            }
            finally
            {
                // Runs on every exit from the try block, including the early validation returns.
                SolmeNo.DBUtils.CloseConnection();
            }


            return qIRp;
        }

        #endregion

        #region ESN API Methods (internal use only)
        /// <summary>
        /// Creates a service call from either a known equipment asset or a customer with
        /// placeholder equipment, and reports the new call number. The single Call entry is added
        /// before the try block, so every outcome, including an exception, is written onto that
        /// same entry. The insert runs through a stored procedure, and the optional address, PO and
        /// due date fields go in a follow-up update.
        /// </summary>
        public InsertServiceCall InsertServiceCall(string pgmid, string userid, string password, string dataBaseInstance,
            string callNumber, string assetID, bool useUnknownEquipment, string caller, string description,
            string customerNumber, DateTime callDate, DateTime dueDate, string addressStreet, string addressCity,
              string addressState, string addressZip, string addressCountry, string technicianNumber,
            string poNumber, string callType, string notes, string problemCode, List<KeyValuePair<string, string>> additionalParameters)
        {
            // Same instance fallback as the quote path: a blank value uses the
            // DefaultDataBaseInstance app setting.
            string dBInstance = (string.IsNullOrWhiteSpace(dataBaseInstance) ? System.Configuration.ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance);
            InsertServiceCall isc = new InsertServiceCall();
            // The Call entry is attached to the response up front, so the later early returns only
            // need to set its status.
            Call sc = new Call();
            isc.Add(sc);
            try
            {
                SolmeNo.DBUtils.ValidateRights(new SolmeNo.AuthInfo()
                {
                    User = userid,
                    CompanyID = dBInstance,
                    Password = password,
                    Version = "8.5.0",
                },
                                                "InsertServiceCall", 1, true);

                // Default call date, if not provided.
                if (callDate == DateTime.MinValue)
                {
                    // An unset call date, given as DateTime.MinValue, defaults to the local
                    // current time.
                    callDate = DateTime.Now;
                }
                // Only the date parts are compared. A due date on an earlier day is raised to the
                // full call date and time, while a due date on the same day with an earlier hour
                // is kept.
                if (dueDate != DateTime.MinValue)
                {
                    if (dueDate.Date.CompareTo(callDate.Date) < 0)
                    {
                        dueDate = callDate;
                    }
                }

                // Attempt to look up call number, should not already exist.
                int callID = SolmeNo.Utils.getIDFromNumber("SCCalls", "CallID", "CallNumber", callNumber);
                // A lookup result of 0 means "not found", so any nonzero ID means the number is
                // already in use.
                if (callID != 0)
                {
                    sc.Status = SolmeNo.Resources.ResStrings.FAILURE;
                    sc.StatusDescription = SolmeNo.Resources.ResErrors.CALL_NUMBER_ALREADY_EXISTS;
                    return isc;
                }

                // Each of these IDs stays 0 until resolved. Later checks treat 0 as absent.
                int equipmentID = 0;
                int customerLocationID = 0;
                int callTypeID = 0;
                int technicianID = 0;
                // Can work with existing equipment or with unknown equipment.
                if (!useUnknownEquipment)
                {
                    // Try to look up equipment.
                    if (!string.IsNullOrEmpty(assetID))
                    {
                        // In known-equipment mode, a blank assetID and an unknown one both produce
                        // ASSET_ID_REQUIRED.
                        equipmentID = SolmeNo.Utils.getIDFromNumber("SCEquipments", "EquipmentID", "EquipmentNumber", assetID);
                    }
                    if (equipmentID == 0)
                    {
                        sc.Status = SolmeNo.Resources.ResStrings.FAILURE;
                        sc.StatusDescription = SolmeNo.Resources.ResErrors.ASSET_ID_REQUIRED;
                        return isc;
                    }
                }
                else
                {
                    // Try to look up customer
                    if (!string.IsNullOrEmpty(customerNumber))
                    {
                        // In unknown-equipment mode, the customer's CustomerID is used as the
                        // call's location ID, and the customer number must resolve.
                        customerLocationID = SolmeNo.Utils.getIDFromNumber("ARCustomers", "CustomerID", "CustomerNumber",
                                                                       customerNumber);
                    }
                    if (customerLocationID == 0)
                    {
                        sc.Status = SolmeNo.Resources.ResStrings.FAILURE;
                        sc.StatusDescription = SolmeNo.Resources.ResErrors.CUSTOMER_NUMBER_IS_REQUIRED;
                        return isc;
                    }
                }
                if (string.IsNullOrEmpty(callType))
                {
                    sc.Status = SolmeNo.Resources.ResStrings.FAILURE;
                    sc.StatusDescription = SolmeNo.Resources.ResErrors.CALL_TYPE_REQUIRED;
                    return isc;
                }
                else
                {
                    // A call type is required in both modes and must resolve to an existing type.
                    callTypeID = SolmeNo.Utils.getIDFromNumber("SCCallTypes", "CallTypeID", "CallType", callType);
                    if (callTypeID == 0)
                    {
                        sc.Status = SolmeNo.Resources.ResStrings.FAILURE;
                        sc.StatusDescription = SolmeNo.Resources.ResErrors.CALL_TYPE_NOT_FOUND;
                        return isc;
                    }
                }
                if (!string.IsNullOrEmpty(technicianNumber))
                {
                    // The technician is optional. An unresolved number leaves the ID at 0, and the
                    // parameter is simply not sent.
                    technicianID = SolmeNo.Utils.getIDFromNumber("SHAgents", "AgentID", "AgentNumber", technicianNumber);
                    // Don't fail if not valid, there could be at timing issue.
                }

                // Builds the stored procedure call. Optional parameters are added only when they
                // have values.
                DG.DB.Command oCom = new DG.DB.Command();
                oCom.SetProcedure("ESN_WebApp_SCInsertServiceCall");
                oCom.AddString("@UserID", userid);
                if (!useUnknownEquipment)
                {
                    oCom.AddInt("@EquipmentID", equipmentID);
                }
                else
                {
                    // Unknown equipment sends the customer location plus a fixed placeholder
                    // description and serial in place of an equipment ID.
                    oCom.AddZNInt("@EquipmentID", 0);
                    oCom.AddInt("@LocationID", customerLocationID);
                    oCom.AddString("@UnknownDesc", "UNKNOWN EQUIPMENT");
                    oCom.AddString("@UnknownSN", "---");
                }
                oCom.AddString("@Caller", caller);
                // Descriptions over 255 characters are cut to 255. For example, 300 characters
                // become the first 255.
                if (description.Length > 255)
                {
                    description = description.Substring(0, 255);
                }
                oCom.AddString("@Description", description);
                if (!string.IsNullOrWhiteSpace(callNumber))
                {
                    oCom.AddString("@CallNumber", callNumber);
                }
                oCom.AddDateTime("@CallDate", callDate);
                // The earlier checks return whenever the call type ID is 0, so this parameter is
                // always sent.
                if (callTypeID > 0)
                {
                    oCom.AddInt("@CallTypeID", callTypeID);
                }
                if (technicianID > 0)
                {
                    oCom.AddInt("@TechnicianID", technicianID);
                }
                // The output parameter receives the new call's ID, which is read back after
                // execution.
                oCom.AddInt("@CallID", 0, DG.DB.Command.ParameterDirection.Out);

                string workOrderNumber = string.Empty;
                string priority = string.Empty;

                // WorkOrderNumber and Priority are matched by upper-cased key, and each is passed
                // to the procedure only when it is non-empty.
                if (additionalParameters != null && additionalParameters.Count > 0)
                {
                    for (int i = 0; i < additionalParameters.Count; i++)
                    {
                        switch (additionalParameters[i].Key.ToUpper())
                        {
                            case "WORKORDERNUMBER":
                                workOrderNumber = additionalParameters[i].Value;
                                break;
                            case "PRIORITY":
                                priority = additionalParameters[i].Value;
                                break;
                        }
                    }
                }


                if (!string.IsNullOrEmpty(workOrderNumber))
                {
                    oCom.AddString("@WorkOrderNumber", workOrderNumber);
                }
                if (!string.IsNullOrEmpty(priority))
                {
                    oCom.AddString("@Priority", priority);
                }
                // The insert is complete once this executes; the steps after it attach data to the
                // new call.
                DG.DB.Connection.ExecuteCommand(oCom);
                // Get call ID, need call number to return
                callID = oCom.ParameterInt("@CallID");
                // The call number is read back by the new ID. An empty result is treated as a
                // failed insert.
                sc.DealerCallNumber = SolmeNo.Utils.getNumberFromID("SCCalls", "CallID", "CallNumber", callID);
                if (string.IsNullOrEmpty(sc.DealerCallNumber))
                {
                    sc.Status = SolmeNo.Resources.ResStrings.FAILURE;
                    sc.StatusDescription = SolmeNo.Resources.ResErrors.ADD_CALL_FAILED;
                    return isc;
                }

                // Add comments - if present.
                if (!string.IsNullOrEmpty(notes))
                {
                    // Notes are saved only after the insert, because they are keyed by the new
                    // call ID.
                    SolmeNo.ServiceUtils.SaveNote(new SolmeNo.ESN_CallNote()
                    {
                        CallID = callID,
                        Notes = notes,
                        User = userid
                    }, string.Empty);
                }

                // New call line item details, if any.
                if (!string.IsNullOrEmpty(poNumber) || !string.IsNullOrEmpty(addressStreet) || !string.IsNullOrEmpty(addressCity) ||
                    !string.IsNullOrEmpty(addressState) || !string.IsNullOrEmpty(addressZip) || !string.IsNullOrEmpty(addressCountry) ||
                    (dueDate != DateTime.MinValue))
                {
                    // A second statement updates the new call row with only the address, PO and
                    // due date fields actually supplied. The whole update is skipped when none
                    // are.
                    DG.DB.SQLStatement sql = new DG.DB.SQLStatement("SCCalls");
                    if (!string.IsNullOrEmpty(poNumber))
                    {
                        sql.addString("PONumber", poNumber);
                    }
                    if (!string.IsNullOrEmpty(addressStreet))
                    {
                        sql.addString("AddressStreet", addressStreet);
                    }
                    if (!string.IsNullOrEmpty(addressCity))
                    {
                        sql.addString("AddressCity", addressCity);
                    }
                    if (!string.IsNullOrEmpty(addressState))
                    {
                        sql.addString("AddressState", addressState);
                    }
                    if (!string.IsNullOrEmpty(addressZip))
                    {
                        sql.addString("AddressZip", addressZip);
                    }
                    if (!string.IsNullOrEmpty(addressCountry))
                    {
                        sql.addString("AddressCountry", addressCountry);
                    }
                    if (dueDate != DateTime.MinValue)
                    {
                        // The due date is stored as ReqDate after the earlier adjustment that
                        // keeps it from falling before the call date.
                        sql.addDateTime("ReqDate", dueDate);
                    }

                    // Restricts the update to the call just created.
                    sql.Where.Append("CallID=[@CallID]");
                    sql.Where.addInt("@CallID", callID);
                    DG.DB.Connection.ExecuteStatement(
                        sql,
                        DG.DB.SQLStatement.StatementType.UPDATE);
                }

                // Success is set only after the insert, note and update have all completed.
                sc.Status = SolmeNo.Resources.ResStrings.SUCCESS;
                sc.StatusDescription = string.Empty;
            }
            catch (Exception ex)
            {
                // An exception anywhere after the Call entry exists turns it into a FAILURE
                // carrying the message, which is also written to the debug log.
                sc.Status = SolmeNo.Resources.ResStrings.FAILURE;
                sc.StatusDescription = ex.Message;
                _oLog.Debug(ex.Message);
            }
            finally
            {
                // The connection is closed here, so it is closed on every path, including early
                // returns.
                SolmeNo.DBUtils.CloseConnection();
            }
            // Returns the collection holding the single Call entry, whatever its status.
            return (isc);
        }
        #endregion

    }
}
