/*
 * Creates a sales quote from a list of ordered items, and looks up invoices, items and warehouse
 * locations. Every operation takes its database instance from its argument or, when that is blank,
 * from the DefaultDataBaseInstance app setting, and checks the caller's rights through
 * DBUtils.ValidateRights. It then either builds an ESN_SalesOrder or runs a parameterised
 * SQLString through Connection and maps each row into the response collection. InsertOrderMulti
 * reports every problem as a FAILURE entry in its result list. The lookup operations log
 * exceptions at debug level and rethrow them. Each operation closes the shared database connection
 * through DBUtils.CloseConnection before it returns or rethrows.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using SolmeNo;
using SolmeNo.Resources;
using QuaroVik;
using System.Xml.Serialization;
using DG.DB;
using log4net;



namespace PriviLix.GARBERO.ESNService
{
	public partial class SerializedContract : ISerializedContract
    {
        /// <summary>
        /// Turns one request into a single sales quote after checks that run in a fixed order:
        /// rights, bill-to customer, ship-to customer, PO number, invoice number, source, then each
        /// item. The first check that fails returns a list with one FAILURE entry, and no order is
        /// created. Every path leaves exactly one entry in the list, carrying either the failure
        /// text or the order number reported by creation.
        /// </summary>
        public InsertOrderMulti InsertOrderMulti(String pgmid, String userid, String password, String dataBaseInstance,
            String billtoCustomerNumber, String shiptoCustomerNumber, DateTime invoiceDate, DateTime orderDate,
            String invoiceNumber, String orderCategory, String arCode, String customerTaxExempt, String poNumber, String assetID, String source,
            ItemData[] details)
        {
            // The chosen instance becomes the CompanyID that is checked together with the user's
            // credentials.
            String DB = (String.IsNullOrWhiteSpace(dataBaseInstance)) ? System.Configuration.ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
            InsertOrderMulti oResults = new InsertOrderMulti();
            try
            {
                //Validate
                var oAuthInfo = new AuthInfo { User = userid, CompanyID = DB, Password = password, Version = "8.5.0" };
                // Any exception raised by the rights check lands in the catch below. It comes back
                // as a FAILURE entry holding the exception message rather than being thrown to the
                // caller.
                DBUtils.ValidateRights(oAuthInfo, "InsertOrderMulti", ProgramSecurity.DF_ADD, true);

                // Get Customer
                ESN_Customer oCustomer = null, oShipToCustomer = null;
                // The bill-to number is mandatory, so a blank one stops the request before any
                // customer lookup.
                if (!String.IsNullOrWhiteSpace(billtoCustomerNumber))
                        oCustomer = CustomerUtils.GetCustomer(billtoCustomerNumber);
                else
                {
                    var oResult = new insertOrderMulti();
                    oResult._StatusDescription = ResErrors.CUSTOMER_NUMBER_IS_REQUIRED;
                    oResult._Status = ResStrings.FAILURE;
                    oResults.Add(oResult);
                    return oResults;
                }

                // An unknown bill-to number fails the request, and the ship-to customer is only
                // looked up once the bill-to customer exists.
                if (oCustomer == null)
                {
                    var oResult = new insertOrderMulti();
                    oResult._StatusDescription = ResErrors.CUSTOMER_NUMBER_NOT_ON_FILE;
                    oResult._Status = ResStrings.FAILURE;
                    oResults.Add(oResult);
                    return oResults;
                }
                else if (!String.IsNullOrWhiteSpace(shiptoCustomerNumber))
                {
                    // An explicit ship-to number must exist on file. When none is given, the else
                    // branch makes the bill-to customer the ship-to customer as well.
                    oShipToCustomer = CustomerUtils.GetCustomer(shiptoCustomerNumber);
                    if (oShipToCustomer == null)
                    {
                        var oResult = new insertOrderMulti();
                        oResult._StatusDescription = ResErrors.SHIPTO_CUSTOMER_NUMBER_NOT_ON_FILE;
                        oResult._Status = ResStrings.FAILURE;
                        oResults.Add(oResult);
                        return oResults;
                    }
                }
                else
                   oShipToCustomer = oCustomer;
                
                // The BillToID is resolved from the found customer's own CustomerNumber rather
                // than from the raw argument.
                int iBillToID = CustomerUtils.GetBillToIDForCustomer(oCustomer.CustomerNumber);

                // A PO number is only demanded when the customer requires one, and then the
                // customer's blanket PO stands in for a blank argument. Only a customer with
                // neither a supplied PO nor a blanket PO fails. For example, a blank poNumber with
                // BlanketPO "B-100" proceeds with "B-100".
                if (String.IsNullOrWhiteSpace(poNumber) && oCustomer.RequirePONumber)
                {
                    if (String.IsNullOrWhiteSpace(oCustomer.BlanketPO))
                    {
                        var oResult = new insertOrderMulti();
                        oResult._StatusDescription = ResErrors.PO_NUMBER_IS_REQUIRED;
                        oResult._Status = ResStrings.FAILURE;
                        oResults.Add(oResult);
                        return oResults;
                    }
                    else
                        poNumber = oCustomer.BlanketPO;
                }
            
                //Get Default Details
                DateTime dtSalesOrder;
                // DateTime.MinValue, the value an unset DateTime carries, counts as no invoice
                // date, so the current local time becomes the quote date.
                if (invoiceDate != DateTime.MinValue)
                    dtSalesOrder = invoiceDate;
                else
                    dtSalesOrder = DateTime.Now;

                String sInvoiceNumber;
                // A blank invoice number is stored as the "(Next)" marker. A supplied number must
                // pass SalesUtils.ValidateUniqueQuoteNumber, or the request fails as already used.
                if (String.IsNullOrWhiteSpace(invoiceNumber)) {
                    sInvoiceNumber = "(Next)";
                } else if (SalesUtils.ValidateUniqueQuoteNumber(invoiceNumber)) { //Valid  Unique Quote Number
                    sInvoiceNumber = invoiceNumber;
                } else {
                    var oResult = new insertOrderMulti();
                    oResult._StatusDescription = ResErrors.QUOTE_NUMBER_ALREADY_USED;
                    oResult._Status = ResStrings.FAILURE;
                    oResults.Add(oResult);
                    return oResults;
                }

                // Source is required because it is embedded in the quote description built below.
                if (String.IsNullOrWhiteSpace(source)) {
                    var oResult = new insertOrderMulti();
                    oResult._StatusDescription = ResErrors.SOURCE_IS_REQUIRED;
                    oResult._Status = ResStrings.FAILURE;
                    oResults.Add(oResult);
                    return oResults;
                }

                // A supplied assetID only marks that equipment was asked for, and a lookup that
                // finds nothing does not fail the order. bEquipmentAsset together with a null
                // oEquipment later produces the warning text on success.
                ESN_Equipment oEquipment = null; bool bEquipmentAsset = false; //Default
                if (!String.IsNullOrWhiteSpace(assetID)) {
                    bEquipmentAsset = true;
                    oEquipment = EquipmentUtils.GetEquipment(assetID);
                }

                //Create Entity
                ESN_SalesOrder oSalesOrder = new ESN_SalesOrder();
                oSalesOrder.Customer = oCustomer;
                oSalesOrder.BillToCustomerID = iBillToID;
                oSalesOrder.ShipToCustomer = oShipToCustomer;
                oSalesOrder.QuoteDate = dtSalesOrder;
                oSalesOrder.QuoteNumber = sInvoiceNumber;
                oSalesOrder.PONumber = poNumber;
                // With source "WEB", the description is "---", then the SOURCE_OF_SALES_QUOTE
                // text, then "WEB---".
                oSalesOrder.Description =  "---" + ResStrings.SOURCE_OF_SALES_QUOTE + source  + "---";


                //Get Items
                double dTotalQuantity = 0.0;

                // Each detail line must have an item id, that item must exist on file, and its
                // quantity must not be negative. The first bad line fails the whole request, so no
                // partial order is created. A null details array throws inside the try and comes
                // back as a FAILURE entry with the exception message.
                foreach (ItemData record in details)
                {
                    ESN_Item oItem;
                    if (!String.IsNullOrWhiteSpace(record.itemId))
                        oItem = ItemUtils.GetItem(record.itemId);
                    else
                    {
                        var oResult = new insertOrderMulti();
                        oResult._StatusDescription = ResErrors.ITEM_ID_IS_REQUIRED;
                        oResult._Status = ResStrings.FAILURE;
                        oResults.Add(oResult);
                        return oResults;
                    }

                    if (oItem == null)
                    {
                        var oResult = new insertOrderMulti();
                        // The rejected item id is appended so the caller can tell which line
                        // failed.
                        oResult._StatusDescription = ResErrors.ITEM_ID_NOT_ON_FILE +": "+ record.itemId;
                        oResult._Status = ResStrings.FAILURE;
                        oResults.Add(oResult);
                        return oResults;
                    }

                    // Only negative quantities are rejected here. Zero passes, and zero-quantity
                    // lines are still added to the order.
                    if (record.orderQuantity < 0)
                    {
                        var oResult = new insertOrderMulti();
                        oResult._StatusDescription = ResErrors.NEGATIVE_ORDER_QUANTITY_CANNOT_BE_PROCESSED + ": " + record.itemId;
                        oResult._Status = ResStrings.FAILURE;
                        oResults.Add(oResult);
                        return oResults;
                    }

                    ESN_SalesOrderItem oSalesOrderItem = new ESN_SalesOrderItem();
                    oSalesOrderItem.ItemID = oItem.ItemID;
                    // The running total feeds the check after the loop. Every line carries the one
                    // looked-up equipment's ID, or 0 when no equipment was found.
                    oSalesOrderItem.Quantity = (double)record.orderQuantity;
                    dTotalQuantity += oSalesOrderItem.Quantity;
                    oSalesOrderItem.EquipmentID = oEquipment == null ? 0 : oEquipment.EquipmentID;
                    oSalesOrder.Items.Add(oSalesOrderItem);
                }

                // The order needs a positive total across its lines: quantities 0 and 0 give 0.0
                // and fail, while 0 and 2 give 2.0 and pass, with the zero line kept. Since
                // negatives were rejected above, a zero total means every line was zero or there
                // were no lines at all.
                if (dTotalQuantity == 0.0)
                {
                    var oResult = new insertOrderMulti();
                    oResult._StatusDescription = ResErrors.AT_LEAST_ONE_ITEM_MUST_HAVE_QUANTITY_GREATER_THAN_ZERO;
                    oResult._Status = ResStrings.FAILURE;
                    oResults.Add(oResult);
                    return oResults;
                }
                //Delegate
                InsertOrderResponse oResponse = oSalesOrder.CreateSalesQuote(userid);

                //Build Results
                if (oResponse.IsSuccess)
                {
                    var oResult = new insertOrderMulti();
                    // Success carries an empty description unless an asset was requested and not
                    // found. In that case the order exists without equipment, and the description
                    // carries that warning next to the SUCCESS status.
                    oResult._StatusDescription = ((bEquipmentAsset && oEquipment == null) ? ResErrors.EQUIPMENT_INVALID_ORDER_CREATED_WITHOUT_EQUIPMENT : string.Empty); // garbero built in logic to search/add equiment..this is not a fail we just want to let them know..probLem will be billing
                    oResult._Status = ResStrings.SUCCESS;
                    oResult._InvoiceNumber = oResponse.OrderNumber;
                    oResults.Add(oResult);
                }
                else
                {
                   var oResult = new insertOrderMulti();
                   // A rejected creation passes back the response's own message and whatever order
                   // number it reports.
                   oResult._StatusDescription = oResponse.ResponseMessage;
                   oResult._Status = ResStrings.FAILURE;
                   oResult._InvoiceNumber = oResponse.OrderNumber;
                   oResults.Add(oResult);
                }
               
               
                
            }
            catch (Exception e)
            {
                // Any exception, including ones from the rights check or the lookups, becomes a
                // FAILURE entry, so callers of this operation get a status instead of a fault.
                var oResult = new insertOrderMulti();
                oResult._Status = ResStrings.FAILURE;
                oResult._StatusDescription = e.Message;
                oResults.Add(oResult);
            }
            finally
            {
                // The connection is closed on every path, including the early validation returns.
                DBUtils.CloseConnection(); // close database
            }
            
            return oResults;    
        }

        /// <summary>
        /// Builds one header for an internal invoice number, taking the customer invoice number,
        /// date, bill-to, ship-to and sales rep from the first detail record. Every record, the
        /// first included, is then appended as a line under that header. Errors are logged and
        /// rethrown rather than wrapped in a status.
        /// </summary>
        public InvoiceDetail InvoiceDetail(String pgmid, String userid, String password,
            String dataBaseInstance, String dateTime, String internalInvoiceNumber)
        {
            String DB = (String.IsNullOrWhiteSpace(dataBaseInstance)) ? System.Configuration.ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
            InvoiceDetail oResults = new InvoiceDetail();
            try
            {
                //Validate
                var oAuthInfo = new AuthInfo { User = userid, CompanyID = DB, Password = password, Version = "8.5.0" };
                // Rights are checked under the "InvoiceDetail" name with the DF_ADD right before
                // the invoice number argument is examined.
                DBUtils.ValidateRights(oAuthInfo, "InvoiceDetail", ProgramSecurity.DF_ADD, true);

                //Validate
                if (String.IsNullOrWhiteSpace(internalInvoiceNumber))
                    throw new ArgumentException(ResErrors.INTERNAL_INVOICE_NUMBER_REQUIRED,
                        "internalInvoiceNumber");

                //Delegate
                List<ESN_InvoiceDetail> oESNInvoices = ServiceUtils.GetInvoiceDetail(internalInvoiceNumber);
                // When GetInvoiceDetail returns no records, nothing is added and the result list
                // comes back empty.
                if (oESNInvoices.Count > 0)
                {
                    var oResult = new invoiceDetail();
                    oResult._CustomerInvoiceNumber = oESNInvoices[0].InvoiceNumber;
                    // Dates are written as yyyy-MM-dd, and DateTime.MinValue, meaning no date,
                    // becomes an empty string. The same rule applies to every date field below.
                    oResult._InvoiceDate = oESNInvoices[0].InvoiceDate != DateTime.MinValue ? oESNInvoices[0].InvoiceDate.ToString("yyyy-MM-dd") : string.Empty;
                    oResult._BillToNumber = oESNInvoices[0].BillToCustomerNumber;
                    oResult._ShipToNumber = oESNInvoices[0].ShipToCustomerNumber;
                    oResult._SalesRepID = oESNInvoices[0].SalesRepNumber;
                    oResults.Add(oResult);

                    foreach (ESN_InvoiceDetail record in oESNInvoices)
                    {
                        var oDetail = new invoiceArray();
                        // AssetID and SystemHostAssetID both carry the record's equipment number.
                        oDetail._AssetID = record.EquipmentNumber;
                        oDetail._SystemHostAssetID = record.EquipmentNumber;
                        oDetail._ItemID = record.Item;
                        oDetail._Location = record.Location;
                        oDetail._UnitOfMeasure = record.UnitOfMeasure;
                        // Numeric values are cast to decimal, and ServiceCopies to int, to fit the
                        // response fields.
                        oDetail._Quantity = (decimal)record.Quantity;
                        oDetail._UnitPrice = (decimal)record.UnitPrice;
                        oDetail._ExtendedPrice = (decimal)record.ExtendedPrice;
                        oDetail._ContractType = record.ContractType;
                        oDetail._CoveragePeriodFromDate = record.CoveragePeriodFromDate != DateTime.MinValue ? record.CoveragePeriodFromDate.ToString("yyyy-MM-dd") : string.Empty;
                        // The coverage end date is read from record.CoveratePeriodToDate under the
                        // same MinValue-to-empty rule.
                        oDetail._CoveragePeriodToDate = record.CoveratePeriodToDate != DateTime.MinValue ? record.CoveratePeriodToDate.ToString("yyyy-MM-dd") : string.Empty;
                        oDetail._ContractID = record.ContractNumber;
                        oDetail._MeterCode = record.MeterCode;
                        oDetail._PreviousMeter = (decimal)record.PreviousMeter;
                        oDetail._PreviousMeterDate = record.PreviousMeterDate != DateTime.MinValue ? record.PreviousMeterDate.ToString("yyyy-MM-dd") : string.Empty;
                        oDetail._CurrentMeter = (decimal)record.CurrentMeter;
                        oDetail._ServiceCopies = (int)record.ServiceCopies;
                        oDetail._CurrentMeterDate = record.CurrentMeterDate != DateTime.MinValue ? record.CurrentMeterDate.ToString("yyyy-MM-dd") : string.Empty;
                        oDetail._ContractedUsage = (decimal)record.ContractedUsage;
                        oDetail._CallID = record.CallNumber;
                        oResult.InvoiceArray.Add(oDetail);
                    }
                }

                // There is no finally block, so the connection is closed here on success and again
                // in the catch on failure.
                DBUtils.CloseConnection();
             }
			 catch (Exception e)
            {
                // Only the message is logged, at debug level, and throw; rethrows the original
                // exception with its stack trace intact.
                _oLog.Debug(e.Message);
                DBUtils.CloseConnection();
                throw;
            }

            return oResults;  
        }

        /// <summary>
        /// Lists invoices either for a customer number or, with a leading "$", for a contract bill
        /// group, each with an invoice type worked out in SQL and a date. The statement is
        /// assembled in pieces. First the base SELECT with its joins, then exactly one WHERE clause
        /// from the customer filter, then optional AND fragments for last update time and open or
        /// closed status.
        /// </summary>
        public InvoiceList InvoiceList(String pgmid, String userid, String password,
            String dataBaseInstance, String dateTime, String customerNumber, String invoiceStatus)
        {
            String DB = (String.IsNullOrWhiteSpace(dataBaseInstance)) ? System.Configuration.ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
            InvoiceList oResults = new InvoiceList();
            try
            {
                //Validate
                var oAuthInfo = new AuthInfo { User = userid, CompanyID = DB, Password = password, Version = "8.5.0" };
                DBUtils.ValidateRights(oAuthInfo, "InvoiceList", ProgramSecurity.DF_ADD, true);

                //Validate
                if (String.IsNullOrWhiteSpace(customerNumber))
                    throw new ArgumentException(ResErrors.CUSTOMER_NUMBER_REQUIRED, "customerNumber");

                // Transaction types 1, 2, 3, 12 and 13 become 'Equipment' when any ledger detail
                // item on the invoice has an equipment code. Otherwise they become 'Supply' when a
                // non-equipment item has a service code of category 'S', and 'Other' failing both.
                // Types 7 and 8 give 'Service', types 9 to 11 give 'Contract', and all other types
                // give 'Other'. The eq and su subqueries group by InvoiceID, so each joins at most
                // one row per invoice.
                SQLString oSQL = new SQLString(@"SELECT DISTINCT i.InvoiceNumber, 
                        CASE i.TransactionTypeID 
                            WHEN 1	THEN	COALESCE(eq.InvType,su.InvType,'Other') /*INV*/ 
                            WHEN 2	THEN	COALESCE(eq.InvType,su.InvType,'Other')	/*CM*/ 
                            WHEN 3	THEN	COALESCE(eq.InvType,su.InvType,'Other')	/*DM*/ 
                            WHEN 12	THEN	COALESCE(eq.InvType,su.InvType,'Other')	/*RCPT*/ 
                            WHEN 13  THEN	COALESCE(eq.InvType,su.InvType,'Other')	/*RCPT CM*/ 
                            WHEN 7	THEN	'Service'								/*INV*/ 
                            WHEN 8	THEN	'Service'								/*CM*/ 
                            WHEN 9	THEN	'Contract'								/*INV*/ 
                            WHEN 10	THEN	'Contract'								/*CM*/ 
                            WHEN 11  THEN	'Contract'								/*DM*/ 
                            ELSE 'Other' 
                        END AS InvoiceType,
                        i.Date AS InvoiceDate
                    FROM ARInvoices i
                    JOIN ARCustomers c ON i.BillToID = c.CustomerID
                    LEFT JOIN ShTransactionTypes tt ON i.TransactionTypeID = tt.TransactionTypeID
                    LEFT OUTER JOIN (SELECT l.InvoiceID, 'Equipment' AS InvType 
                                FROM ICSalesServiceLedger l 
                                JOIN ICSalesServiceLedgerDetails d ON l.LedgerID = d.LedgerID 
                                JOIN ICItems i ON i.ItemID = d.ItemID 
                                WHERE l.InvoiceTransactionTypeID IN (1,2,3,12,13) 
                                AND i.EquipmentCodeID IS NOT NULL 
                                GROUP BY l.InvoiceID) eq ON eq.InvoiceID = i.InvoiceID 
                    LEFT OUTER JOIN (SELECT l.InvoiceID, 'Supply' AS InvType 
                                FROM ICSalesServiceLedger l 
                                JOIN ICSalesServiceLedgerDetails d ON l.LedgerID = d.LedgerID 
                                JOIN ICItems i ON i.ItemID = d.ItemID 
                                JOIN ICServiceCodes c ON c.ServiceCodeID = i.ServiceCodeID 
                                WHERE l.InvoiceTransactionTypeID IN (1,2,3,12,13) 
                                AND i.EquipmentCodeID IS NULL 
                                AND c.Category = 'S' 
                                GROUP BY l.InvoiceID) su ON su.InvoiceID = i.InvoiceID                                   
                     ");

                // A number without "$" filters on the bill-to customer's CustomerNumber. Only one
                // of the two branches runs, and it appends the single WHERE that the later AND
                // fragments rely on.
                if (!customerNumber.StartsWith("$")){
                    oSQL.Append(" WHERE c.CustomerNumber = [@CustomerNumber] ");
                    oSQL.addString("@CustomerNumber", customerNumber);
                }

                // A "$" prefix selects a contract bill group: "$NORTH" is stripped to "NORTH" and
                // matched against SCContractBillGroups.BillGroup through the invoice's billing
                // contracts. The JOINs are appended ahead of this branch's WHERE because SQL needs
                // joins before the WHERE clause. The WHERE on BillGroup keeps only invoices whose
                // group matched, despite the left join.
                if (customerNumber.StartsWith("$"))
                {
                    customerNumber = customerNumber.Substring(1);
                    oSQL.Append(@" JOIN SCBillingContracts sbc ON sbc.InvoiceID = i.InvoiceID 
                        JOIN SCContracts sc ON sc.ContractID = sbc.ContractID 
                        LEFT JOIN SCContractBillGroups scbg ON scbg.GroupID = sc.BillGroupID 
                        WHERE scbg.BillGroup = [@CustomerNumber] 
                        ");
                    oSQL.addString("@CustomerNumber", customerNumber);
                }

                //Check DateTime
                DateTime dtDateTime;
                // The optional dateTime is parsed with the invariant culture and treated as UTC
                // when it names no zone, with the parsed value coming back in local time. Text
                // that fails to parse, or whose date part equals DateTime.MinValue's date, adds no
                // filter. Otherwise only invoices whose LastUpdate is at or after that moment are
                // kept.
                if (DateTime.TryParse(dateTime, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal, out dtDateTime))
                {
                    if (dtDateTime.Date != DateTime.MinValue.Date)
                    {
                        oSQL.Append(" AND (i.LastUpdate >= [@DateTime]) ");
                        oSQL.addDateTime("@DateTime", dtDateTime);
                    }
                }

                // Status matching ignores case through ToUpper. "open" keeps invoices with a
                // non-zero amount due, and "closed" keeps those with nothing due. Null, blank or
                // any other text adds no filter, because ?. yields null and Equals(null) returns
                // false.
                if ("OPEN".Equals(invoiceStatus?.ToUpper()))
                    oSQL.Append(" AND (i.Due <> 0) ");
                else if ("CLOSED".Equals(invoiceStatus?.ToUpper()))
                    oSQL.Append(" AND (i.Due = 0) ");

                Results results;
                // When the execute call returns true, rows are walked with HasMoreRecords and
                // MoveNext. Each row yields one entry, with an empty date when the stored date is
                // DateTime.MinValue.
                if (Connection.ExecuteSQLStringWithRs(oSQL, out results))
                {
                    while (results.HasMoreRecords())
                    {
                        invoiceList oRec = new invoiceList();

                        oRec._InternalInvoiceNumber = results.FieldValueString("InvoiceNumber");
                        oRec._InvoiceType = results.FieldValueString("InvoiceType");
                        oRec._InvoiceDate = results.FieldValueDateTime("InvoiceDate") != DateTime.MinValue ? results.NZFieldValueDateTime("InvoiceDate").ToString("yyyy-MM-dd") : "";
                        oResults.Add(oRec);
                        results.MoveNext();
                    }
                }
                // The result set is closed whichever way the execute call returned, then the
                // connection is closed.
                Connection.CloseResults(results);

                DBUtils.CloseConnection();
            }
            catch (InvalidOperationException e)
            {
                // Both handlers log only the message at debug level, close the connection and
                // rethrow the exception unchanged.
                _oLog.Debug(e.Message);
                DBUtils.CloseConnection();
                throw;
            }
            catch (Exception e)
            {
                _oLog.Debug(e.Message);
                DBUtils.CloseConnection();
                throw;
            }

            return oResults;
        }

        /// <summary>
        /// Describes one active item, optionally as supplied by one vendor, using the current row
        /// of the result. A blank itemdetail is added first, so the caller gets one empty record
        /// when the execute call returns false. That placeholder is cleared and replaced when the
        /// call returns true.
        /// </summary>
        public ItemDetail ItemDetail(String pgmid, String userid, String password,
            String dataBaseInstance, String itemID, String vendorNumber)
        {
            String DB = (String.IsNullOrWhiteSpace(dataBaseInstance)) ? System.Configuration.ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
            ItemDetail oResults = new ItemDetail();
            try
            {
                var oNull = new itemdetail();
                oResults.Add(oNull);

                //Validate
                var oAuthInfo = new AuthInfo { User = userid, CompanyID = DB, Password = password, Version = "8.5.0" };
                DBUtils.ValidateRights(oAuthInfo, "ItemDetail", ProgramSecurity.DF_ADD, true);

                //Validate
                if (String.IsNullOrWhiteSpace(itemID))
                    throw new ArgumentException(ResErrors.ITEM_ID_IS_REQUIRED, "itemID");

                SQLString oSQL;
                // Without a vendor number, the vendor columns and Cost are selected as null
                // literals, so those fields come back as empty strings. The inner joins mean the
                // item must have a category and a unit of measure, while the left join leaves the
                // model optional.
                if (string.IsNullOrWhiteSpace(vendorNumber)) {
                    oSQL = new SQLString(@"SELECT null as VendorNumber, null as VendorProductNumber, i.OEMNumber, 
                    c.Category, i.Description, i.CreateDate DateEstablished, um.TextID UnitOfMeasure, 
                    m.Model, i.DefaultPrice Price, null as Cost
                    FROM ICItems i
                    INNER JOIN ICCategories c ON i.CategoryID = c.CategoryID
                    INNER JOIN ICUnits um ON i.UMID = um.ID
                    LEFT JOIN ICModels m ON i.ModelID = m.ModelID
                    WHERE 
                    i.Active = 1
                    AND i.Item = [@ItemId]");
                }else{
                    // With a vendor number, the WHERE on v.VendorNumber keeps only rows where the
                    // item is linked to that vendor, so an item without that link yields no row
                    // despite the left joins. VendorProductNumber comes from the link's MfgNumber,
                    // and Cost comes from the link as well.
                    oSQL = new SQLString(@"SELECT v.VendorNumber, iv.MfgNumber as VendorProductNumber, i.OEMNumber, 
                        c.Category, i.Description, i.CreateDate DateEstablished, um.TextID UnitOfMeasure, 
                        m.Model, i.DefaultPrice Price, iv.Cost
                        FROM ICItems i
                        LEFT JOIN ICItemVendors iv ON i.ItemID = iv.ItemID 
                        LEFT JOIN APVendors v ON iv.VendorID = v.VendorID
                        INNER JOIN ICCategories c ON i.CategoryID = c.CategoryID
                        INNER JOIN ICUnits um ON i.UMID = um.ID
                        LEFT JOIN ICModels m ON i.ModelID = m.ModelID
                        WHERE 
                        i.Active = 1
                        AND i.Item = [@ItemId]
                        AND v.VendorNumber = [@VendorNumber]
                         ");
                    oSQL.addString("@VendorNumber", vendorNumber);

                }
                // Parameters are bound by name, so @ItemId can be added after the branch that may
                // already have added @VendorNumber.
                oSQL.addString("@ItemId", itemID);

                Results results;
                if (Connection.ExecuteSQLStringWithRs(oSQL, out results))
                {
                    var oResult = new itemdetail();

                    // Price and Cost are formatted with "G" under en-US, so the decimal separator
                    // is a period whatever the server culture. For example, 12.5 becomes "12.5",
                    // and a null Cost becomes an empty string.
                    CultureInfo oCultureInfoEN_US = new CultureInfo("en-us");

                    oResult._VendorNumber = results.FieldValueIsNull("VendorNumber") ? string.Empty : results.FieldValueString("VendorNumber");
                    oResult._VendorProductNumber = results.FieldValueIsNull("VendorProductNumber") ? string.Empty : results.FieldValueString("VendorProductNumber");
                    oResult._OEMNumber = results.FieldValueString("OEMNumber");
                    oResult._Category = results.FieldValueString("Category");
                    oResult._Description = results.FieldValueString("Description");
                    // The established date uses the yyyy-MM-dd format, with DateTime.MinValue
                    // giving an empty string.
                    oResult._DateEstablished = results.FieldValueDateTime("DateEstablished") != DateTime.MinValue ? results.NZFieldValueDateTime("DateEstablished").ToString("yyyy-MM-dd") : "";
                    oResult._UnitOfMeasure = results.FieldValueString("UnitOfMeasure");
                    oResult._Model = results.FieldValueIsNull("Model") ? string.Empty : results.FieldValueString("Model");
                    oResult._Price = results.FieldValueDouble("Price").ToString("G", oCultureInfoEN_US);
                    oResult._Cost = results.FieldValueIsNull("Cost") ? string.Empty : results.FieldValueDouble("Cost").ToString("G", oCultureInfoEN_US);
                    
                    oResults.Clear(); // clear the empty set
                    oResults.Add(oResult);
                }
                // Results are closed on both outcomes of the execute call, before the connection
                // is closed.
                Connection.CloseResults(results);

                DBUtils.CloseConnection();
            }
            catch (Exception e)
            {
                _oLog.Debug(e.Message);
                DBUtils.CloseConnection();
                throw;
            }

            return oResults;
        }

        /// <summary>
        /// A narrower form of the item lookup that returns vendor product number, OEM number,
        /// vendor name and description for an active item. It uses the same
        /// placeholder-then-replace result and the same vendor filtering.
        /// </summary>
        public ItemIdDetail ItemIdDetail(String pgmid, String userid, String password,
            String dataBaseInstance,
            String itemID, string vendorNumber)
        {
            String DB = (String.IsNullOrWhiteSpace(dataBaseInstance)) ? System.Configuration.ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
            ItemIdDetail oResults = new ItemIdDetail();
            try
            {
                var oNull = new itemiddetail();
                oResults.Add(oNull);

                //Validate
                var oAuthInfo = new AuthInfo { User = userid, CompanyID = DB, Password = password, Version = "8.5.0" };
                DBUtils.ValidateRights(oAuthInfo, "ItemIdDetail", ProgramSecurity.DF_ADD, true);

                //Validate
                if (String.IsNullOrWhiteSpace(itemID))
                    throw new ArgumentException(ResErrors.ITEM_ID_IS_REQUIRED, "itemID");

                SQLString oSQL;
                // Without a vendor number, the query selects null for vendor product number and
                // vendor name, so both come back as empty strings.
                if (string.IsNullOrWhiteSpace(vendorNumber)) {
                    oSQL = new SQLString(@"SELECT null as VendorProductNumber, i.OEMNumber, null as VendorName, i.Description
                        FROM ICItems i
                        WHERE 
                        i.Active = 1
                        AND i.Item = [@ItemId]");
                }else{
                    // With a vendor number, only an item linked to that vendor yields a row,
                    // because the WHERE on v.VendorNumber drops the rows the left joins would
                    // leave without a vendor.
                    oSQL = new SQLString(@"SELECT iv.MfgNumber as VendorProductNumber, i.OEMNumber, v.VendorName, i.Description
                        FROM ICItems i
                        LEFT JOIN ICItemVendors iv ON i.ItemID = iv.ItemID 
                        LEFT JOIN APVendors v ON iv.VendorID = v.VendorID
                        WHERE 
                        i.Active = 1
                        AND i.Item = [@ItemId]
                        AND v.VendorNumber = [@VendorNumber]
                         ");
                    oSQL.addString("@VendorNumber", vendorNumber);

                }
                oSQL.addString("@ItemId", itemID);

                Results results;
                if (Connection.ExecuteSQLStringWithRs(oSQL, out results))
                {
                    var oResult = new itemiddetail();

                    oResult._VendorProductNumber = results.FieldValueIsNull("VendorProductNumber") ? string.Empty : results.FieldValueString("VendorProductNumber");
                    oResult._OEMNumber = results.FieldValueString("OEMNumber");
                    oResult._VendorName = results.FieldValueIsNull("VendorName") ? string.Empty : results.FieldValueString("VendorName");
                    oResult._Description = results.FieldValueString("Description");

                    oResults.Clear(); // clear the empty set
                    oResults.Add(oResult);
                }
                Connection.CloseResults(results);

                DBUtils.CloseConnection();
            }
            catch (Exception e)
            {
                _oLog.Debug(e.Message);
                DBUtils.CloseConnection();
                throw;
            }

            return oResults;
        }

        /// <summary>
        /// Finds active item codes by vendor product number, OEM number or both, each with the
        /// vendor number of its vendor link. An item linked to several vendors produces one row per
        /// link. Because of the left joins, an item with no vendor link can still match a search by
        /// OEM number alone.
        /// </summary>
        public ItemIdList ItemIdList(String pgmid, String userid, String password,
            String dataBaseInstance, String vendorProductNumber, String oemNumber)
        {
            String DB = (String.IsNullOrWhiteSpace(dataBaseInstance)) ? System.Configuration.ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
            ItemIdList oResults = new ItemIdList();
            try
            {
                //Validate
                var oAuthInfo = new AuthInfo { User = userid, CompanyID = DB, Password = password, Version = "8.5.0" };
                DBUtils.ValidateRights(oAuthInfo, "ItemIdList", ProgramSecurity.DF_ADD, true);

                //Validate
                if (String.IsNullOrWhiteSpace(vendorProductNumber) && String.IsNullOrWhiteSpace(oemNumber))
                    throw new ArgumentException(ResErrors.VENDOR_PRODUCT_OR_OEM_NUMBER_IS_REQUIRED,
                        "vendorProductNumber | oemNumber");

                // The base query ends in "i.Active = 1 ", so each optional condition below can be
                // appended as an AND fragment.
                SQLString oSQL = new SQLString(@"SELECT i.Item, v.VendorNumber
                    FROM ICItems i
                    LEFT JOIN ICItemVendors iv ON i.ItemID = iv.ItemID
                    LEFT JOIN APVendors v ON iv.VendorID = v.VendorID
                    WHERE 
                    i.Active = 1 ");

                // A vendor product number matches the link's MfgNumber, so a vendor link must
                // exist. When both numbers are given, both conditions must hold.
                if ((!String.IsNullOrWhiteSpace(vendorProductNumber)))
                {
                    oSQL.Append("AND iv.MfgNumber = [@VendorProductNumber] ");
                    oSQL.addString("@VendorProductNumber", vendorProductNumber);
                }

                if ((!String.IsNullOrWhiteSpace(oemNumber)))
                {
                    oSQL.Append("AND i.OEMNumber = [@OEMNumber] ");
                    oSQL.addString("@OEMNumber", oemNumber);
                }

                Results results;
                if (Connection.ExecuteSQLStringWithRs(oSQL, out results))
                {
                    while (results.HasMoreRecords())
                    {
                        var oResult = new itemidlist();
                        oResult._ItemId = results.FieldValueString("Item");
                        // The vendor number is read with NZFieldValueString because the left joins
                        // can leave it null.
                        oResult._VendorNumber = results.NZFieldValueString("VendorNumber");
                        oResults.Add(oResult);
                        results.MoveNext();
                    }
                }
                Connection.CloseResults(results);

                DBUtils.CloseConnection();
            }
            catch (InvalidOperationException e)
            {
                _oLog.Debug(e.Message);
                DBUtils.CloseConnection();
                throw;
            }
            catch (Exception e)
            {
                _oLog.Debug(e.Message);
                DBUtils.CloseConnection();
                throw;
            }

            return oResults;
        }

        /// <summary>
        /// Returns the allocated, on-hand and on-order quantities for one item in one warehouse,
        /// matched by warehouse code and item code. A blank placeholder record is returned when
        /// either argument is blank or when the execute call returns false.
        /// </summary>
        public LocationDetail LocationDetail(String pgmid, String userid, String password,
            String dataBaseInstance, String itemId, String locationNumber)
        {
            String DB = (String.IsNullOrWhiteSpace(dataBaseInstance)) ? System.Configuration.ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
            LocationDetail oResults = new LocationDetail();
            try
            {
                var oNull = new locationdetail();
                oResults.Add(oNull);

                //Validate
                var oAuthInfo = new AuthInfo { User = userid, CompanyID = DB, Password = password, Version = "8.5.0" };
                DBUtils.ValidateRights(oAuthInfo, "LocationDetail", ProgramSecurity.DF_ADD, true);


                // A missing item or location is not an error here. The rights check has already
                // run, the connection is closed by hand because there is no finally block, and the
                // placeholder is returned without running the query.
                if (String.IsNullOrWhiteSpace(itemId) || String.IsNullOrWhiteSpace(locationNumber))
                {
                    DBUtils.CloseConnection();
                    return oResults;
                }

                // The inner joins mean a row comes back only when the warehouse and item both
                // exist and the item has a record in that warehouse.
                SQLString oSQL = new SQLString(@"SELECT iw.Allocated, iw.OnHandQty, iw.Ordered
                    FROM ICItemWarehouses iw
                        JOIN ICWarehouses w ON iw.WarehouseID = w.WarehouseID
                        JOIN ICItems i ON iw.ItemID = i.ItemID
                    WHERE w.Warehouse = [@LocationNumber]
                        and i.Item = [@ItemID]
                     ");

                oSQL.addString("@LocationNumber", locationNumber);
                oSQL.addString("@ItemID", itemId);

                Results results;
                if (Connection.ExecuteSQLStringWithRs(oSQL, out results))
                {
                    var oResult = new locationdetail();

                    CultureInfo oCultureInfoEN_US = new CultureInfo("en-us");

                    // Quantities use "G" with en-US, so 3 becomes "3" and 2.5 becomes "2.5",
                    // always with a period as the separator.
                    oResult._QuantityAllocated = results.FieldValueDouble("Allocated").ToString("G", oCultureInfoEN_US);
                    oResult._QuantityOnHand = results.FieldValueDouble("OnHandQty").ToString("G", oCultureInfoEN_US);
                    oResult._QuantityOnOrder = results.FieldValueDouble("Ordered").ToString("G", oCultureInfoEN_US);
                    
                    oResults.Clear(); // clear the empty set
                    oResults.Add(oResult);
                }
                Connection.CloseResults(results);

                DBUtils.CloseConnection();
            }
            catch (Exception e)
            {
                _oLog.Debug(e.Message);
                DBUtils.CloseConnection();
                throw;
            }

            return oResults;
        }

        /// <summary>
        /// Lists active warehouses as location number and description, optionally only those
        /// updated at or after a given time. The rights check uses the DF_RESCHEDULE right, unlike
        /// the DF_ADD right used by the other operations here.
        /// </summary>
        public LocationList LocationList(String pgmid, String userid, String password,
            String dataBaseInstance, String dateTime)
        {
            String DB = (String.IsNullOrWhiteSpace(dataBaseInstance)) ? System.Configuration.ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
            LocationList oResults = new LocationList();
            try
            {
                //Validate
                var oAuthInfo = new AuthInfo { User = userid, CompanyID = DB, Password = password, Version = "8.5.0" };
                DBUtils.ValidateRights(oAuthInfo, "LocationList", ProgramSecurity.DF_RESCHEDULE, true);
                

                SQLString oSQL = new SQLString(@"SELECT w.Warehouse, w.Description
                    FROM ICWarehouses w 
                    WHERE (w.Active = 1) ");

                DateTime dtDateTime;

                // Follows the same date rules as InvoiceList: invariant culture, UTC assumed when
                // no zone is given, and no filter for unparseable input or a MinValue date.
                if (DateTime.TryParse(dateTime, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal,
                    out dtDateTime))
                    if (dtDateTime.Date != DateTime.MinValue.Date)
                    {
                        oSQL.Append(" AND (w.LastUpdate >= [@DateTime]) ");
                        oSQL.addDateTime("@DateTime", dtDateTime);
                    }


                Results results;
                if (Connection.ExecuteSQLStringWithRs(oSQL, out results))
                {
                    // Each warehouse row becomes one entry, and an empty set leaves the list
                    // empty.
                    while (results.HasMoreRecords())
                    {
                        var oResult = new locationlist();
                        oResult._LocationNumber = results.FieldValueString("Warehouse");
                        oResult._Description = results.FieldValueString("Description");
                        oResults.Add(oResult);
                        results.MoveNext();
                    }
                }
                // The result set and then the connection are closed on both outcomes of the
                // execute call.
                Connection.CloseResults(results);

                DBUtils.CloseConnection();
            }
            catch (InvalidOperationException e)
            {
                _oLog.Debug(e.Message);
                DBUtils.CloseConnection();
                throw;
            }
            catch (Exception e)
            {
                _oLog.Debug(e.Message);
                DBUtils.CloseConnection();
                throw;
            }

            return oResults;
        }
    }
}
