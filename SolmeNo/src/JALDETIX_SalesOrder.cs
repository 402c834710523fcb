/*
 * Writes sales quotes, sales orders and purchase orders to the database through stored procedures,
 * each built from the shared header fields and the Items list of one ESN_SalesOrder. Each Create
 * method opens a named transaction and runs a header procedure whose output parameters give the
 * new ID and number. It then runs a detail procedure once per item with nonzero quantity and
 * commits, and only after that runs a separate post procedure outside the transaction.
 * CreateSalesOrder writes the sales order ID, number, price and bin ID back onto each item, and
 * CreatePurchaseOrder reads those values, so running CreateSalesOrder first on the same object
 * links purchase lines to sales lines. A failure before a commit rolls that transaction back and
 * rethrows to the caller.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

using SolmeNo.Resources;

namespace SolmeNo
{
    public class ESN_SalesOrder
    {
        /// <summary>
        /// Customer must be set before any Create call, and ShipToCustomer before CreateSalesQuote
        /// or CreateSalesOrder; a null one throws inside the try, which rolls back and rethrows.
        /// </summary>
        public ESN_Customer Customer { get; set; }
        /// <summary>
        /// A public field rather than a property; the constructor sets it to an empty list, and
        /// with no items each Create method writes only a header.
        /// </summary>
        public List<ESN_SalesOrderItem> Items;
        public int BillToCustomerID { get; set; }
        public ESN_Customer ShipToCustomer { get; set; }
        public DateTime QuoteDate { get; set; }
        public int QuoteID { get; set; }
        /// <summary>
        /// QuoteNumber and SONumber are sent as the input side of an input/output parameter; the
        /// number the procedure returns goes into the response and is not written back here.
        /// </summary>
        public string QuoteNumber { get; set; }
        public string SONumber { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Used for the quote and sales order headers; CreatePurchaseOrder never reads it because a
        /// local variable of the same name hides it there.
        /// </summary>
        public string PONumber { get; set; }
        public string ShipToAttn { get; set; }
        public string OrderedByEmail { get; set; }
        public int ContactID { get; set; }
        public string PrimaryNote { get; set; }
        /// <summary>
        /// Used as the header warehouse of a purchase order and as both the current and default
        /// warehouse on sales and purchase lines.
        /// </summary>
        public int DefaultWarehouseID { get; set; }
        public int VendorID { get; set; }
        /// <summary>
        /// When this equals IDNull, CreateSalesOrder looks up a default order type and stores it
        /// here.
        /// </summary>
        public int OrderTypeID { get; set; }
        /// <summary>
        /// The override flag and the ShipTo address fields are sent only by CreateSalesQuote,
        /// passed as they are, including null; CreateSalesOrder sends null for its address
        /// parameters instead.
        /// </summary>
        public bool OverrideShipToAddress { get; set; }
        public string ShipToName { get; set; }
        public string ShipToAddress { get; set; }
        public string ShipToCity { get; set; }
        public string ShipToState { get; set; }
        public string ShipToZip { get; set; }
        public string ShipToCountry { get; set; }

        public ESN_SalesOrder()
        {
            Items = new List<ESN_SalesOrderItem>();
        }

        public InsertOrderResponse CreateSalesQuote(string sCreator)
        {
            int iQuoteID;
            string sQuoteNumber;
            
            InsertOrderResponse Response = new InsertOrderResponse();

            
            try
            {
                // Everything up to the commit, including the primary note, runs in one named
                // transaction, so a failed detail line or note leaves no partial quote.
                DG.DB.Connection.BeginTrans("JALDETIXCreateSalesQuote");

                // Create the header of the quote
                DG.DB.Command db = new DG.DB.Command();
                db.SetProcedure("_jaldetix.JALDETIX_InsertSalesQuote");
                db.AddInt("@CustomerID", Customer.CustomerID);
                db.AddInt("@BillToID", BillToCustomerID);
                // Null or empty Description, PONumber, ShipToAttn and OrderedByEmail are all sent
                // as empty strings.
                db.AddString("@Description", (string.IsNullOrEmpty(Description) ? "" : Description));
                db.AddString("@PONumber", (string.IsNullOrEmpty(PONumber) ? "" : PONumber));
                db.AddInt("@ShipToID", ShipToCustomer.CustomerID);
                db.AddString("@ShipToATTN", (string.IsNullOrEmpty(ShipToAttn) ? "" : ShipToAttn));
                db.AddDate("@QuoteDate", QuoteDate);
                // @QuoteID starts at 0 and is output only; @QuoteNumber carries the caller's
                // QuoteNumber in and the assigned number out.
                db.AddInt("@QuoteID", 0, DG.DB.Command.ParameterDirection.Output);
                db.AddString("@QuoteNumber", QuoteNumber, 256, DG.DB.Command.ParameterDirection.InputOutput);
                db.AddString("@EMail", (string.IsNullOrEmpty(OrderedByEmail) ? "" : OrderedByEmail));
                db.AddString("@Creator", sCreator, 8);
                db.AddBool("@OverrideShipToAddress", OverrideShipToAddress);
                db.AddString("@ShipToName", ShipToName);
                db.AddString("@ShipToAddress", ShipToAddress);
                db.AddString("@ShipToCity", ShipToCity);
                db.AddString("@ShipToState", ShipToState);
                db.AddString("@ShipToZip", ShipToZip);
                db.AddString("@ShipToCountry", ShipToCountry);
                DG.DB.Connection.ExecuteCommand(db);

                // Output values are read only after ExecuteCommand; the ID is needed by every
                // detail line and the note, the number only by the response.
                iQuoteID = db.ParameterInt("@QuoteID");
                sQuoteNumber = db.ParameterString("@QuoteNumber");

                // The same Command is reused for the detail procedure; ClearParameters at the top
                // of each pass drops the header parameters and the previous line's.
                db.SetProcedure("JALDETIX_InsertSalesQuoteDetail");
                int Linenumber = 1;
                foreach (ESN_SalesOrderItem item in Items)
                {
                    db.ClearParameters();
                    // Zero quantities are skipped and negative ones are kept; the int cast below
                    // truncates toward zero, so 2.7 is sent as 2.
                    if (Math.Abs(item.Quantity) > 0)
                    {
                        db.AddInt("@QuoteID", iQuoteID);
                        db.AddInt("@CustomerID", Customer.CustomerID);
                        db.AddInt("@DetailID", Linenumber);
                        db.AddInt("@ItemID", item.ItemID);
                        db.AddInt("@Quantity", (int)item.Quantity);
                        db.AddInt("@EquipmentID", item.EquipmentID);
                        db.AddString("@LineNumber", Linenumber.ToString(CultureInfo.InvariantCulture));
                        db.AddString("@Creator", sCreator, 8);
                        // With OverridePrice set, the item's own Price is overwritten with
                        // priceOverride, so the caller sees the override price afterwards.
                        item.Price = (item.OverridePrice ? item.priceOverride : item.Price);
                        // @OverridePrice is added only for a positive price or for a zero that
                        // came from an override: Price 0 without override sends nothing,
                        // priceOverride 0 with OverridePrice sends 0, and a negative price never
                        // sends it.
                        if (item.Price > 0 || (item.Price >= 0 && item.OverridePrice))
                        {
                            db.AddDecimal("@OverridePrice", item.Price);
                        }
                        DG.DB.Connection.ExecuteCommand(db);
                        ++Linenumber;
                    }
                }
                // The note is written inside the transaction and after the header, because it
                // updates the new quote row by its ID.
                CreatePrimaryNote(iQuoteID, sCreator);
                DG.DB.Connection.CommitTrans("JALDETIXCreateSalesQuote");

                
            }
            catch
            {
                // Rollback uses the same transaction name as BeginTrans, and the bare throw
                // rethrows the original exception with its stack trace.
                DG.DB.Connection.RollbackTrans("JALDETIXCreateSalesQuote");
                throw;
            }

            // Posting runs after the commit and outside the try, so if SO_PostQuote throws, the
            // committed quote stays and the exception reaches the caller without a response.
            DG.DB.Command CmdPostQuote = new DG.DB.Command();
            CmdPostQuote.SetProcedure("SO_PostQuote");
            CmdPostQuote.AddInt("@vi_QuoteID", iQuoteID);
            DG.DB.Connection.ExecuteCommand(CmdPostQuote);

            Response.IsSuccess = true;
            Response.ResponseMessage = ResStrings.SALES_ORDER_WAS_CREATED;
            Response.OrderID = iQuoteID;
            Response.OrderNumber = sQuoteNumber;

            

            return Response;
        }

        /// <summary>
        /// Besides writing the order, this sets SalesOrderID, SalesOrderNumber and CalculatedPrice
        /// on every item, and SODetailBinID on each line that is sent, for CreatePurchaseOrder to
        /// read later. Returns a failed response when no order type can be found.
        /// </summary>
        public InsertOrderResponse CreateSalesOrder(string sCreator)
        {
            InsertOrderResponse Response = new InsertOrderResponse();

            int iSOID;
            // SalesRepID is never changed from IDNull in this method before it is sent.
            int SalesRepID = DG.DB.Utils.Basic.IDNull;
            string sSONumber = null;

            //Make sure we have a order type ID
            if (OrderTypeID == DG.DB.Utils.Basic.IDNull)
            {
                // The looked-up default is stored in OrderTypeID, so later calls on this object
                // skip the lookup.
                pipUtils pip = new pipUtils();
                OrderTypeID = pip.GetDefaultActiveSalesOrderTypeID();

                //Check order type once more
                if (OrderTypeID == DG.DB.Utils.Basic.IDNull)
                {
                    // This early return happens before BeginTrans, so there is nothing to roll
                    // back.
                    Response.IsSuccess = false;
                    Response.ResponseMessage = ResErrors.CANNOT_CREATE_SALES_ORDER_NO_ACTIVE_ORDER_TYPES;
                    Response.OrderID = DG.DB.Utils.Basic.IDNull;
                    Response.OrderNumber = string.Empty;
                    return Response;
                }
            }

            try
            {
                DG.DB.Connection.BeginTrans("JALDETIXCreateSalesOrder");

                // Create the header of the Order
                DG.DB.Command db = new DG.DB.Command();
                db.SetProcedure("JALDETIX_InsertSalesOrder");
                db.AddInt("@SOID", 0, DG.DB.Command.ParameterDirection.Output);
                // @SONumber sends SONumber in and returns the assigned number, read into sSONumber
                // after execution.
                db.AddString("@SONumber", SONumber, 256, DG.DB.Command.ParameterDirection.InputOutput);
                db.AddInt("@CustomerID", Customer.CustomerID);
                db.AddZNInt("@SalesRepID", SalesRepID);
                db.AddString("@Description", (string.IsNullOrEmpty(Description) ? "" : Description));
                db.AddInt("@OrderTypeID", OrderTypeID);
                db.AddZNInt("@OnHoldCodeID", 0);
                db.AddDate("@Date", QuoteDate);
                // @ReqDate gets DateTime.MinValue through AddZNDateTime, and the five address
                // parameters get null through AddZNString alongside @CustomShipToProvided 0.
                db.AddZNDateTime("@ReqDate", DateTime.MinValue);
                db.AddString("@PONumber", (string.IsNullOrEmpty(PONumber) ? "" : PONumber));
                db.AddInt("@CustomShipToProvided", 0);
                db.AddInt("@BillToID", BillToCustomerID);
                db.AddInt("@ShipToID", ShipToCustomer.CustomerID);
                db.AddString("@ShipToATTN", (string.IsNullOrEmpty(ShipToAttn) ? "" : ShipToAttn));
                db.AddZNString("@ShipToAddress", null);
                db.AddZNString("@ShipToCity", null);
                db.AddZNString("@ShipToState", null);
                db.AddZNString("@ShipToZip", null);
                db.AddZNString("@ShipToCountry", null);
                db.AddZNInt("@QuoteID", QuoteID);
                db.AddInt("@StatusID", 1);
                DG.DB.Connection.ExecuteCommand(db);

                iSOID = db.ParameterInt("@SOID");
                sSONumber = db.ParameterString("@SONumber");

                db.SetProcedure("JALDETIX_InsertSalesOrderDetail");
                int Linenumber = 1;
                // The price lookup runs for every item, including zero-quantity ones, and each
                // item is stamped with the new order's ID and number before the quantity test.
                foreach (ESN_SalesOrderItem item in Items)
                {
                    int ContractID = 0;

                    //SOCalculateItemPrice to get Contract ID
                    DG.DB.Command dbGetContractID = new DG.DB.Command();
                    // Returns the customer price and any contract ID through output parameters,
                    // both starting at 0.
                    dbGetContractID.SetProcedure("JALDETIX_SOCalculateItemPrice");
                    dbGetContractID.AddInt("@CustomerID", Customer.CustomerID);
                    dbGetContractID.AddZNInt("@EquipmentID", item.EquipmentID);
                    dbGetContractID.AddInt("@ItemID", item.ItemID);
                    dbGetContractID.AddInt("@Quantity", (int)item.Quantity);
                    dbGetContractID.AddCurrency("@Price", (DG.DB.currency)0, DG.DB.Command.ParameterDirection.Output);
                    dbGetContractID.AddInt("@ContractID", ContractID, DG.DB.Command.ParameterDirection.Output);
                    DG.DB.Connection.ExecuteCommand(dbGetContractID);

                    // An override wins over the looked-up price: OverridePrice with priceOverride
                    // 9.95 gives CalculatedPrice 9.95 whatever @Price returns; unlike the quote,
                    // Price itself is left alone.
                    item.CalculatedPrice = (item.OverridePrice ? item.priceOverride : dbGetContractID.ParameterDecimal("@Price"));
                    item.SalesOrderID = iSOID;
                    item.SalesOrderNumber = sSONumber;

                    string ContractNumber = string.Empty;

                    // Only a positive contract ID is turned into a contract number, by filling an
                    // eaCodeType's ID and letting pipUtils.ensureContractNumber fill its Code by
                    // reference; otherwise the line gets an empty contract number.
                    if (dbGetContractID.NZParameterInt("@ContractID") > 0)
                    {
                        PIPTypes.eaCodeType eaCodeType = new PIPTypes.eaCodeType();
                        eaCodeType.ID = new PIPTypes.Int_ex();
                        eaCodeType.ID.setValue(dbGetContractID.ParameterInt("@ContractID"));

                        pipUtils.ensureContractNumber(ref eaCodeType);
                        ContractNumber = eaCodeType.Code.Value;
                    }
                    
                    db.ClearParameters();
                    // Same skip rule and numbering as the quote: only nonzero quantities are
                    // written and numbered.
                    if (Math.Abs(item.Quantity) > 0)
                    {
                        // DetailBinID is passed as the initial value of an output parameter. Its
                        // returned value is kept in the item's SODetailBinID.
                        db.AddInt("@SODetailBinID", item.DetailBinID, DG.DB.Command.ParameterDirection.Output);
                        db.AddInt("@SOID", iSOID);
                        db.AddInt("@DetailID", Linenumber);
                        db.AddInt("@ItemID", item.ItemID);
                        db.AddString("@Description", item.ItemDescription);
                        db.AddInt("@Quantity", (int)item.Quantity);
                        // The decimal price is converted to double for @Price.
                        db.AddDouble("@Price", Convert.ToDouble(item.CalculatedPrice));
                        db.AddInt("@ShipToTypeID", 2);
                        db.AddInt("@CurrentWareHouseID", DefaultWarehouseID);
                        db.AddInt("@DefaultWareHouseID", DefaultWarehouseID);
                        // item.DetailBinID is both the initial @SODetailBinID value and the
                        // @DefaultBinID.
                        db.AddInt("@DefaultBinID", item.DetailBinID);
                        db.AddString("@EquipmentNumber", item.EquipmentNumber);
                        db.AddString("@ContractNumber", ContractNumber);
                        db.AddString("@Notes", item.LineItemNotes);
                        DG.DB.Connection.ExecuteCommand(db);
                        item.SODetailBinID = db.ParameterInt("@SODetailBinID");
                        ++Linenumber;
                    }
                }
                DG.DB.Connection.CommitTrans("JALDETIXCreateSalesOrder");


            }
            catch
            {
                DG.DB.Connection.RollbackTrans("JALDETIXCreateSalesOrder");
                throw;
            }

            // As with the quote, SO_PostOrder runs after the commit, so a failure there leaves the
            // order committed and throws past the response.
            DG.DB.Command CmdPostOrder = new DG.DB.Command();
            CmdPostOrder.SetProcedure("SO_PostOrder");
            CmdPostOrder.AddInt("@vi_SOID", iSOID);
            CmdPostOrder.AddInt("@vi_GroupReservationID", 0);
            DG.DB.Connection.ExecuteCommand(CmdPostOrder);

            Response.IsSuccess = true;
            Response.ResponseMessage = ResStrings.QUOTE_WAS_CREATED;
            Response.OrderID = iSOID;
            Response.OrderNumber = sSONumber;

            return Response;
        }

        /// <summary>
        /// Builds one purchase order for VendorID from the same Items, pairing each sent line with
        /// the sales order data CreateSalesOrder left on the item; sCreator is not used here.
        /// </summary>
        public InsertOrderResponse CreatePurchaseOrder(string sCreator)
        {
            InsertOrderResponse Response = new InsertOrderResponse();

            int iPOID;
            // HBPONumber is sent as this literal text, and the local PONumber hides the PONumber
            // property: it starts null and receives the number the header procedure returns.
            string HBPONumber = "(Next)";
            string PONumber = null;

            try
            {
                DG.DB.Connection.BeginTrans("JALDETIXCreatePurchaseOrder");

                // Create the header of the Order
                DG.DB.Command db = new DG.DB.Command();

                db.SetProcedure("JALDETIX_InsertPurchaseOrder");
                db.AddInt("@POID", 0, DG.DB.Command.ParameterDirection.Output);
                db.AddString("@HBPONumber", HBPONumber);
                db.AddInt("@CustomerID", Customer.CustomerID);
                db.AddInt("@VendorID", VendorID);
                db.AddInt("@WarehouseID", DefaultWarehouseID);
                db.AddString("@Description", (string.IsNullOrEmpty(Description) ? "" : Description));
                db.AddDate("@Date", QuoteDate);
                db.AddZNDate("@ReqDate", DateTime.MinValue);
                db.AddInt("@ShipToTypeID", 2);
                // The ship-to is Customer, not ShipToCustomer, with ship-to type 2.
                db.AddInt("@ShipToID", Customer.CustomerID);
                db.AddString("@PONumber", PONumber, 256, DG.DB.Command.ParameterDirection.Output);
                DG.DB.Connection.ExecuteCommand(db);

                iPOID = db.ParameterInt("@POID");
                PONumber = db.ParameterString("@PONumber");

                db.SetProcedure("JALDETIX_InsertPurchaseOrderDetail");
                int Linenumber = 1;
                foreach (ESN_SalesOrderItem item in Items)
                {
                    // DetailBinID is only the initial value of the @PODetailBinID output; the
                    // returned value is not read.
                    int DetailBinID = -1;
                    // CostOverride applies when OverrideCost is set; otherwise CalculatedPrice is
                    // used, which stays 0 unless CreateSalesOrder or the caller set it, so a
                    // CalculatedPrice of 12.50 is sent as @Price 12.5.
                    decimal Cost = (item.OverrideCost ? item.CostOverride : item.CalculatedPrice);
                    db.ClearParameters();
                    if (Math.Abs(item.Quantity) > 0)
                    {
                        db.AddInt("@PODetailBinID", DetailBinID, DG.DB.Command.ParameterDirection.Output);
                        db.AddInt("@POID", iPOID);
                        db.AddInt("@DetailID", Linenumber);
                        db.AddInt("@ItemID", item.ItemID);
                        db.AddString("@Description", item.ItemDescription);
                        db.AddString("@DescriptionShort", item.ItemDescription);
                        db.AddInt("@Quantity", (int)item.Quantity);
                        db.AddDouble("@Price", Convert.ToDouble(Cost));
                        db.AddInt("@ShipToTypeID", 2);
                        db.AddInt("@CurrentWareHouseID", DefaultWarehouseID);
                        db.AddInt("@DefaultWareHouseID", DefaultWarehouseID);
                        // @DefaultBinID uses the item's DetailBinID, while @SODetailBinID uses the
                        // bin ID that CreateSalesOrder got back.
                        db.AddInt("@DefaultBinID", item.DetailBinID);
                        db.AddInt("@SOID", item.SalesOrderID);
                        db.AddString("@SONumber", item.SalesOrderNumber);
                        db.AddInt("@SODetailBinID", item.SODetailBinID);
                        // Reuses this loop's Linenumber, which matches the sales order's DetailID
                        // for the same item because both loops skip the same zero-quantity items,
                        // as long as Items is unchanged between the calls.
                        db.AddInt("@SODetailID", Linenumber);
                        db.AddInt("@UpdateVendorCost", 1);
                        DG.DB.Connection.ExecuteCommand(db);
                        ++Linenumber;
                    }
                }
                DG.DB.Connection.CommitTrans("JALDETIXCreatePurchaseOrder");


            }
            catch
            {
                DG.DB.Connection.RollbackTrans("JALDETIXCreatePurchaseOrder");
                throw;
            }

            // PO_PostOrder runs after the commit, so a failure there leaves the purchase order
            // committed and throws past the response.
            DG.DB.Command CmdPostOrder = new DG.DB.Command();
            CmdPostOrder.SetProcedure("PO_PostOrder");
            CmdPostOrder.AddInt("@vi_POID", iPOID);
            DG.DB.Connection.ExecuteCommand(CmdPostOrder);

            Response.IsSuccess = true;
            Response.ResponseMessage = ResStrings.PURCHASE_ORDER_WAS_CREATED;
            Response.OrderID = iPOID;
            Response.OrderNumber = PONumber;
            return Response;
        }


        /// <summary>
        /// Inserts PrimaryNote as a new SOQuoteNotes row with UserID as creator and updater, then
        /// stores that row's ID as NoteID on the SOQuotes row for QuoteID. Does nothing when
        /// PrimaryNote is null or empty. Any failure is rethrown as a plain Exception whose message
        /// starts with CreateSalesQuotePrimaryNote, and the caller's transaction then rolls back.
        /// </summary>
        private void CreatePrimaryNote(int QuoteID, string UserID)
        {
            if (PrimaryNote != null && PrimaryNote.Length > 0)
            {
                try
                {
                    DG.DB.SQLStatement insNote = new DG.DB.SQLStatement();
                    insNote.Reset("SOQuoteNotes");
                    insNote.addString("Note", PrimaryNote);
                    insNote.addString("UpdatorID", UserID);
                    insNote.addPreparedString("LastUpdate", "GetDate()");
                    insNote.addString("CreatorID", UserID);
                    insNote.addPreparedString("CreateDate", "GetDate()");
                    // The int returned by this insert is used as the new note's ID in the quote
                    // update below.
                    int newNoteID = DG.DB.Connection.ExecuteStatement(insNote, DG.DB.SQLStatement.StatementType.Insert, true);

                    DG.DB.SQLStatement upQuote = new DG.DB.SQLStatement("SOQuotes");
                    upQuote.addInt("NoteID", newNoteID);
                    // The [@QuoteID] placeholder in the where text is bound to QuoteID by the
                    // addInt that follows.
                    upQuote.Where.Append("QuoteID=[@QuoteID]");
                    upQuote.Where.addInt("@QuoteID", QuoteID);
                    DG.DB.Connection.ExecuteStatement(upQuote, DG.DB.SQLStatement.StatementType.Update);
                }
                catch (Exception exp)
                {
                    throw new Exception("CreateSalesQuotePrimaryNote: " + exp.Message);
                }
            }
        }
    }
}
