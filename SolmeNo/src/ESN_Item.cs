/*
 * Saves an inventory item and its related rows in one database transaction, and answers a few
 * lookups about the item. AddOrUpdateItem inserts when ItemID is still the IDNull sentinel and
 * updates otherwise. It writes the note row first so that its NoteID can go on the item row. It
 * then writes the item, and after that the equipment model links, the manufacturer-number history
 * and, for new items, a tracking link, all of which need ItemID. Callers fill the public
 * properties before saving, and the save writes NoteID and, for new items, ItemID back onto the
 * object.
 */
using System;
using System.Data;
using DG.DB;
using System.Globalization;
using DG.DB.Utils;
using SolmeNo.Resources;

namespace SolmeNo {
    public class ESN_Item {
        public int ItemID { get; set; }
        public string Item { get; set; }
        public int TaxFlag { get; set; }
        public bool Active { get; set; }
        public string Description { get; set; }
        public string OEMNumber { get; set; }
        public bool UpdateMfgNumberHistory { get; set; }
        public bool IsOEMCompatible { get; set; }
        public ESN_Model Model { get; set; }
        public string PreMfgNumber { get; set; }
        public ESN_ItemCategory ItemCategory { get; set; }
        public ESN_ItemCode EquipmentCode { get; set; }
        public ESN_ItemCode InventoryCode { get; set; }
        public ESN_ItemCode SalesCode { get; set; }
        public ESN_ItemCode ServiceCode { get; set; }
        public string BarCode { get; set; }
        public decimal Cost { get; set; }
        public int ItemType { get; set; }
        public string ItemTypeDescription { get; set; }
        public decimal OnHandQty { get; set; }
        public decimal Price { get; set; }
        public string Remarks { get; set; }
        public bool Returnable { get; set; }
        public bool Serialized { get; set; }
        public string ServiceCodeCategory { get; set; }
        public ESN_UnitOfMeasure UnitOfMeasure { get; set; }
        public ESN_UnitOfMeasure WeightUnitOfMeasure { get; set; }
        public decimal Weight { get; set; }
        public int Yield { get; set; }
        public bool WebEnabled { get; set; }
        public ESN_EquipmentTrackingConfig EquipmentTrackingConfig { get; set; }
        public int NoteID { get; set; }
        public bool UpdateNotes { get; set; }
        public string PreviousNote { get; set; }
        public string FullNote { get; set; }
        public int NoteCount { get; set; }

        /// <summary>
        /// Every nested object is created here so the save can read their ID fields without null
        /// checks. The category, code, unit and model constructors start those IDs at IDNull, so an
        /// unset value stays distinguishable from a real one.
        /// </summary>
        public ESN_Item() {
            ItemID = DG.DB.Utils.Basic.IDNull;
            NoteID = DG.DB.Utils.Basic.IDNull;
            Model = new ESN_Model();
            ItemCategory = new ESN_ItemCategory();
            EquipmentCode = new ESN_ItemCode();
            InventoryCode = new ESN_ItemCode();
            SalesCode = new ESN_ItemCode();
            ServiceCode = new ESN_ItemCode();
            UnitOfMeasure = new ESN_UnitOfMeasure();
            WeightUnitOfMeasure = new ESN_UnitOfMeasure();
            EquipmentTrackingConfig = new ESN_EquipmentTrackingConfig();
            UpdateMfgNumberHistory = false;
            UpdateNotes = false;
        }

        /// <summary>
        /// Looks first for the item's own default bin for the 'SOF' transaction type in
        /// ICItemBinDefaults. Only if that query does not succeed does it fall back to the
        /// warehouse's DefaultStandardBinID. When neither yields a row it returns IDNull, so
        /// callers must check for it. ItemID must already be set.
        /// </summary>
        public int GetDefaultBinForWarehouse(int warehouseID) {
            int defaultBinID = DG.DB.Utils.Basic.IDNull;

            SQLString sql = new SQLString("SELECT BinID FROM ICItemBinDefaults WHERE ItemID=[@ItemID] AND WarehouseID=[@WarehouseID] AND TranType='SOF'");
            sql.addInt("@ItemID", ItemID);
            sql.addInt("@WarehouseID", warehouseID);

            Results rs;

            if (Connection.ExecuteSQLStringWithRs(sql, out rs)) {
                defaultBinID = rs.FieldValueInt(0);
                Connection.CloseResults(rs);
            } else {
                sql = new SQLString("SELECT DefaultStandardBinID FROM ICWarehouses WHERE WarehouseID=[@WarehouseID]");
                sql.addInt("@WarehouseID", warehouseID);
                if (Connection.ExecuteSQLStringWithRs(sql, out rs)) {
                    defaultBinID = rs.FieldValueInt(0);
                    Connection.CloseResults(rs);
                }
            }

            return defaultBinID;
        }

        /// <summary>
        /// Returns a response instead of throwing: any exception becomes ResponseMessage with
        /// IsSuccess false. sCreator goes into every creator and updator column written. ItemID and
        /// NoteID are assigned on the object during the call, so they keep those values even if the
        /// transaction is then rolled back.
        /// </summary>
        public AddOrUpdateItemResponse AddOrUpdateItem(string sCreator) {
            AddOrUpdateItemResponse response = new AddOrUpdateItemResponse();

            // Fixed before ItemID is assigned further down, so later branches still know this call
            // created the item.
            Boolean isNewItem = (this.ItemID == DG.DB.Utils.Basic.IDNull);

            Boolean bLocalTrans = false;
            Boolean noteIdUpdated = false;

            try {
                // BeginTrans sets bLocalTrans by reference. The finally block rolls back whenever
                // the flag is still true after the try, so an exception that skips CommitTrans
                // undoes the note, item and history writes together.
                Connection.BeginTrans("AddOrUpdateItemTrans", ref bLocalTrans);
                SQLStatement stmt = new SQLStatement();

                // A note is written when there are remarks or the item already has a note. Null
                // remarks become an empty string, so an existing note can be cleared rather than
                // skipped.
                if (!string.IsNullOrEmpty(this.Remarks) || this.NoteID != DG.DB.Utils.Basic.IDNull) {
                    if (string.IsNullOrEmpty(this.Remarks))
                        this.Remarks = string.Empty;

                    stmt.Reset("ICItemNotes");
                    stmt.addString("Note", this.Remarks);
                    stmt.addString("UpdatorID", sCreator);
                    stmt.addPreparedString("LastUpdate", "GetDate()");

                    if (this.NoteID == DG.DB.Utils.Basic.IDNull) {
                        stmt.addString("CreatorID", sCreator);
                        stmt.addPreparedString("CreateDate", "GetDate()");
                        // Inserted before the item so that the returned NoteID can be stored in
                        // the ICItems row below.
                        NoteID = Connection.ExecuteStatement(stmt, SQLStatement.StatementType.Insert, true);
                    } else if (this.UpdateNotes) {
                        
                        // The current note row is archived into ICItemNoteDetails (TypeID 1, with
                        // its LastUpdate reused as CreateDate) only when PreviousNote is
                        // non-empty. This copy must run before the update below, which overwrites
                        // the text being archived. noteIdUpdated then raises NoteCount, e.g. a
                        // count of 3 is stored as 4.
                        if (!string.IsNullOrEmpty(PreviousNote)) {
                            // Save old note to ICItemNoteDetails
                            SQLString prevNotesSql = new SQLString();
                            prevNotesSql.Append("INSERT INTO ICItemNoteDetails (NoteID, Note, TypeID, CreatorID, CreateDate, UpdatorID, LastUpdate) ");
                            prevNotesSql.Append("SELECT NoteID, Note, 1 [TypeID], CreatorID, LastUpdate, UpdatorID, LastUpdate FROM ICItemNotes WHERE NoteID = [@NoteID]");
                            prevNotesSql.addInt("@NoteID", this.NoteID);
                            Connection.ExecuteSQLString(prevNotesSql);
                            noteIdUpdated = true;
                        }

                        stmt.Where.Append("NoteID = [@NoteID]");
                        stmt.Where.addInt("@NoteID", this.NoteID);
                        Connection.ExecuteStatement(stmt, SQLStatement.StatementType.Update, false);
                    }
                } 

                // These defaults are written only on insert; for an existing item the tax columns
                // are left untouched.
                int defaultTaxFlagID = DG.DB.Utils.Basic.IDNull;
                int taxFlag = 1;

                // The TaxFlagID column is written only when the company revision reaches
                // COMPANY_REVISION_TAXFLAG.
                Boolean taxFlagIDAvailable = DBUtils.GetCompanyRevision() >= Consts.COMPANY_REVISION_TAXFLAG;

                if (isNewItem && taxFlagIDAvailable) {
                    // Reads the DefaultTaxFlagItem config value, then the BitValue of the matching
                    // active SHTaxFlags row; if that lookup does not succeed, taxFlag stays 1. Any
                    // exception here, such as a value Convert.ToInt32 cannot parse, falls back to
                    // reading the same setting through Core.GetRegValueEZ. In that case taxFlag
                    // keeps whatever value it held when the failure happened.
                    try {
                        #region DefaultTaxFlag
                        SQLString sqlDefaultTaxFlag = new SQLString();
                        sqlDefaultTaxFlag.Append("DECLARE @TaxFlagID NVARCHAR(255)\n" +
                                                "EXEC Co_GetRegValue 0, 'Config', 'DefaultTaxFlagItem', NULL, @TaxFlagID OUT\n" +
                                                "SELECT @TaxFlagID AS TaxFlagID");

                        Results rDefaultTaxFlag;

                        if (Connection.ExecuteSQLStringWithRs(sqlDefaultTaxFlag, out rDefaultTaxFlag)) {
                            defaultTaxFlagID = Convert.ToInt32(rDefaultTaxFlag.FieldValueString("TaxFlagID"));
                        }
                        Connection.CloseResults(rDefaultTaxFlag);
                        #endregion

                        #region TaxFlag
                        SQLString sqlTaxFlag = new SQLString();
                        sqlTaxFlag.Append("SELECT t.BitValue FROM SHTaxFlags t WHERE t.TaxFlagID = [@TaxFlagID] AND t.Active = 1;");
                        sqlTaxFlag.addInt("@TaxFlagID", defaultTaxFlagID);

                        Results rTaxFlag;

                        if (Connection.ExecuteSQLStringWithRs(sqlTaxFlag, out rTaxFlag)) {
                            taxFlag = rTaxFlag.FieldValueInt("BitValue");
                        }
                        Connection.CloseResults(rTaxFlag);
                        #endregion
                    } catch {
                        defaultTaxFlagID = Convert.ToInt32(Core.GetRegValueEZ(Core.REG_SUBKEY_ENUM.ConfigCompany, "DefaultTaxFlagItem"));
                    }
                }

                // Reset discards the note statement when NoteID is set but UpdateNotes is false,
                // because in that case no note write ran.
                stmt.Reset("ICItems");
                currency itemCost = (currency) Cost;
                stmt.addString("Item", Item);
                stmt.addString("Description", Description);
                stmt.addString("BarCode", BarCode);
                stmt.addBool("Serialized", Serialized);
                stmt.addBool("WebEnabled", WebEnabled);
                stmt.addZNInt("UMID", UnitOfMeasure.ID);
                stmt.addInt("CategoryID", ItemCategory.CategoryID);
                stmt.addZNInt("InventoryCodeID", InventoryCode.ID);
                stmt.addCurrency("Cost", itemCost);
                stmt.addZNInt("SalesCodeID", SalesCode.ID);
                stmt.addZNInt("ServiceCodeID", ServiceCode.ID);
                stmt.addInt("Yield", Yield);
                stmt.addZNInt("EquipmentCodeID", EquipmentCode.ID);
                stmt.addDouble("Weight", (double) Weight);
                stmt.addZNInt("WeightUMID", WeightUnitOfMeasure.ID);
                stmt.addZNInt("ModelID", Model.ModelID);
                // The 1024-character cut applies only to ICItems.Remarks. With 1500 characters of
                // remarks, the first 1024 go here, while the full text was already saved in
                // ICItemNotes.Note above.
                stmt.addString("Remarks", (Remarks ?? string.Empty).Substring(0, Math.Min((Remarks ?? string.Empty).Length, 1024))); // The remarks column will accept any length string, but the stored procedures/utlities can't handle longer than 1024
                stmt.addZNInt("NoteID", NoteID);
                // Evaluated after the null-to-empty step, so this is 0 for null or empty remarks
                // and 1 otherwise.
                stmt.addInt("NoteFlag", string.IsNullOrEmpty(this.Remarks) ? 0 : 1);
                stmt.addInt("NoteCount", noteIdUpdated ? this.NoteCount + 1 : this.NoteCount);
                stmt.addBool("IsReturnable", Returnable);
                stmt.addBool("Active", Active);
                stmt.addBool("IsOEMCompatibleItem", IsOEMCompatible);
                stmt.addString("OEMNumber", OEMNumber);
                stmt.addString("UpdatorID", sCreator);
                stmt.addPreparedString("LastUpdate", "GETDATE()");

                if (isNewItem) {
                    // New IDs come from Core.GetCounter rather than from the insert. They are
                    // stored on the object before the statement runs because every later step keys
                    // on this.ItemID. The insert-only columns that follow give new items fixed
                    // defaults.
                    ItemID = DG.DB.Utils.Core.GetCounter("ICItems", "ItemID");
                    stmt.addInt("ItemID", ItemID);
                    stmt.addBool("BackOrder", true);
                    stmt.addBool("Tax", true);
                    // The default price rounding to the nearest 1 causes problems in the web API
                    stmt.addString("RoundPrice", string.Empty);
                    stmt.addCurrency("PriceAdjustment", 0);
                    stmt.addCurrency("StdOverhead", 0);
                    stmt.addDouble("MfgLaborHours", 0d);
                    stmt.addCurrency("MfgLaborRate", 0);
                    stmt.addString("MfgType", string.Empty);
                    stmt.addString("SourceCode", string.Empty);
                    stmt.addInt("TaxFlag", taxFlag);
                    if(taxFlagIDAvailable)
                        stmt.addInt("TaxFlagID", defaultTaxFlagID);
                    stmt.addBool("EnableDefaultPrice", false);
                    stmt.addDouble("DefaultPrice", 0d);
                    stmt.addBool("EnableContractUsageLimits", false);
                    stmt.addZNInt("UsageLimitMeterTypeID", DG.DB.Utils.Basic.IDNull);
                    stmt.addZNDateTime("WarrantyEffectiveStartDate", DG.DB.Utils.Basic.DateNull);
                    stmt.addZNDateTime("WarrantyEffectiveEndDate", DG.DB.Utils.Basic.DateNull);
                    stmt.addZNInt("StockingCodeID", DG.DB.Utils.Basic.IDNull);
                    stmt.addString("CreatorID", sCreator);
                    stmt.addPreparedString("CreateDate", "GETDATE()");
                    Connection.ExecuteStatement(stmt, SQLStatement.StatementType.Insert, false);
                } else {
                    // Updates rewrite only the columns added before the isNewItem branch;
                    // insert-only values such as TaxFlag or BackOrder keep their stored values.
                    stmt.Where.Append("ItemID = [@ItemID]");
                    stmt.Where.addInt("@ItemID", this.ItemID);
                    Connection.ExecuteStatement(stmt, SQLStatement.StatementType.Update);
                }

                //Model and Equipment relationship
                if (Model.UpdateModelIDForEquipment && Model.ModelID != DG.DB.Utils.Basic.IDNull) {
                    // Moves every SCEquipments row of this item to the model. The model itself is
                    // not saved here, so its ModelID must already exist.
                    stmt.Reset("SCEquipments");
                    stmt.addInt("ModelID", Model.ModelID);
                    stmt.Where.Append("ItemID = [@ItemID]");
                    stmt.Where.addInt("@ItemID", this.ItemID);
                    Connection.ExecuteStatement(stmt, SQLStatement.StatementType.Update);
                }

                // Update or Insert Itemnumber to OEMnumber history
                if ((isNewItem || this.UpdateMfgNumberHistory) && !string.IsNullOrWhiteSpace(this.OEMNumber)) {
                    // A non-blank OEMNumber is recorded as a vendor-less ICItemVendorMfgNumbers
                    // row. The duplicate check runs only when UpdateMfgNumberHistory is set; a new
                    // item without that flag always inserts.
                    Boolean existinOEMNumber = false;

                    if (UpdateMfgNumberHistory) {
                        SQLString prevNotesSql = new SQLString();
                        prevNotesSql.Append("SELECT MfgNumber FROM ICItemVendorMfgNumbers WHERE ItemID = [@ItemID] AND MfgNumber = [@OEMNumber] AND VendorID IS NULL");
                        prevNotesSql.addInt("@ItemID", this.ItemID);
                        prevNotesSql.addString("@OEMNumber", this.OEMNumber);
                        Results rs;

                        if (Connection.ExecuteSQLStringWithRs(prevNotesSql, out rs)) {
                            existinOEMNumber = true;
                        }
                        Connection.CloseResults(rs);
                    }

                    if (!existinOEMNumber) {
                        // Here the timestamps come from the application clock: CreateDate and
                        // LastUpdate as invariant-culture strings and DateAdded as a DateTime,
                        // rather than GETDATE().
                        stmt.Reset("ICItemVendorMfgNumbers");
                        stmt.addString("MfgNumber", this.OEMNumber);
                        stmt.addInt("ItemID", this.ItemID);
                        stmt.addString("CreatorID", sCreator);
                        stmt.addString("UpdatorID", sCreator);
                        stmt.addString("CreateDate", DateTime.Now.ToString(CultureInfo.InvariantCulture));
                        stmt.addString("LastUpdate", DateTime.Now.ToString(CultureInfo.InvariantCulture));
                        stmt.addDate("DateAdded", DateTime.Now);
                        Connection.ExecuteStatement(stmt, SQLStatement.StatementType.Insert, false);
                    }
                }

                if (isNewItem) {
                    // Runs only for new items, under tracking group 1, using the
                    // ShTrackingConfigID already on EquipmentTrackingConfig.
                    UpdateTrackingConfigLink(this.EquipmentTrackingConfig.ShTrackingConfigID, this.ItemID, 1);
                }

                Connection.CommitTrans("AddOrUpdateItemTrans", ref bLocalTrans);

                response.IsSuccess = true;
                response.ResponseMessage = isNewItem ? ResStrings.ITEM_CREATED : ResStrings.ITEM_UPDATED;
                return response;
            } catch (Exception e) {
                response.IsSuccess = false;
                response.ResponseMessage = e.Message;
                return response;
            } finally {
                if (bLocalTrans) {
                    Connection.RollbackTrans("AddOrUpdateItemTrans", true);
                }
            }
        }

        /// <summary>
        /// Treats a successful query as meaning at least one SCEquipments row references this
        /// ItemID. The results are closed on both paths.
        /// </summary>
        public Boolean EquipmentExistsForItem() {
            SQLString exisitinEquipmentsSql = new SQLString("SELECT EquipmentID FROM SCEquipments ");
            exisitinEquipmentsSql.Append("WHERE ItemID = [@ItemID] ");
            exisitinEquipmentsSql.addInt("@ItemID", ItemID);
            Results rs;
            if (Connection.ExecuteSQLStringWithRs(exisitinEquipmentsSql, out rs)) {
                Connection.CloseResults(rs);
                return true;
            }

            Connection.CloseResults(rs);
            return false;
        } 

        /// <summary>
        /// Calls SH_TGUpdateLinks with four parameters. The link-ID parameter is input-output and
        /// sent as 0, and its returned value is not read.
        /// </summary>
        private void UpdateTrackingConfigLink(int iTrackingConfigID, int iLinkID, int iTrackingGroupID) {
            // Create the command                                                              
            Command theCommand = new Command();
            theCommand.SetProcedure("SH_TGUpdateLinks", 4);
            theCommand.AddDouble("@ShTrackingConfigLinkID", 0, Command.ParameterDirection.InputOutput);
            theCommand.AddID("@ShTrackingConfigID", iTrackingConfigID);
            theCommand.AddID("@LinkID", iLinkID);
            theCommand.AddID("@ShTrackingGroupID", iTrackingGroupID);
            Connection.ExecuteCommand(theCommand);
        }

        /// <summary>
        /// Finds the note through the item's Item text rather than ItemID, joining ICItems to
        /// ICItemNotes, so it works on an object that holds only Item. Returns IDNull when the
        /// query yields nothing.
        /// </summary>
        public int GetPrimaryNoteID() {
            int nNoteID = DG.DB.Utils.Basic.IDNull;
            SQLString sql = new SQLString("SELECT n.NoteID FROM ICItemNotes n ");
            sql.Append("INNER JOIN ICItems i ON i.NoteID = n.NoteID ");
            sql.Append("WHERE i.Item = [@Item] ");
            sql.addString("@Item", this.Item);

            Results rs;

            if (Connection.ExecuteSQLStringWithRs(sql, out rs))
                nNoteID = rs.FieldValueInt("NoteID");

            Connection.CloseResults(rs);

            return nNoteID;
        }

    }//Item
}
