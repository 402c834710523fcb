/*
 * Static helpers that read and write service calls and their notes, materials, labor and status,
 * and that read invoices, lookup codes, ticket details and service history. All database work goes
 * through the DG.DB Connection, Command, SQLString and SQLStatement types. Most methods build one
 * parameterized query or stored-procedure command, run it, map each returned row onto a transfer
 * object and close the result set. Writes that span several statements use BeginTrans and
 * CommitTrans with an errorlink flag that a finally block checks to decide on RollbackTrans.
 * SaveMaterials relies on the validation methods, which try item lookup, then alternate-number
 * lookup, then serial lookup. The status updaters call SC_VoidDispatch and
 * SC_GetSCQReportLaborsRecord before they touch SCCalls.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using SolmeNo.PIPTypes;
using DG.DB;

using QuaroVik;

namespace SolmeNo
{
    /// <summary>
    /// Declares no fields, so nothing is shared between calls except the database and the static
    /// Connection that every method uses; each method stands alone.
    /// </summary>
    public class ServiceUtils
    {
        /// <summary>
        /// Loads the call's stored NoteID, Notes text and NoteCount from SCCalls onto call, then
        /// hands the stored text to the two-argument overload as previousNote. When no SCCalls row
        /// is read, call keeps the NoteID and NoteCount the caller set and previousNote stays
        /// empty, so the overload has no earlier text to archive. call.Notes holds the new text and
        /// is left as the caller set it.
        /// </summary>
        public static void SaveNote(ESN_CallNote call)
        {
            string prevNote = string.Empty;
            SQLString str = new SQLString();
            // Reads only the one call row; NoteID and NoteCount are copied onto call because the
            // overload uses them to choose between insert and update and to compute the next
            // count.
            str.Append("SELECT NoteID, Notes, NoteCount FROM SCCalls WHERE CallID = [@CallID]");            
            str.addInt("@CallID", call.CallID);
            Results r;
            if (Connection.ExecuteSQLStringWithRs(str, out r))
            {
                call.NoteID = r.NZFieldValueInt("NoteID");
                // The stored text is kept as a string so the overload can compare it with
                // call.Notes through Equals.
                prevNote = r.NZFieldValue("Notes").ToString();
                call.NoteCount = r.NZFieldValueInt("NoteCount");
            }
            SaveNote(call, prevNote);
        }

        /// <summary>
        /// Writes call.Notes into SCCallNotes and keeps SCCalls in step. With no NoteID it inserts
        /// a new note row and links its id to the call. With an existing NoteID and changed text,
        /// it first copies the old row into SCCallNoteDetails when previousNote is non-empty, then
        /// updates the note row, and in that case raises NoteCount by one. An existing NoteID with
        /// unchanged text writes nothing. previousNote must be non-null on the update path because
        /// Equals is called on it.
        /// </summary>
        public static void SaveNote(ESN_CallNote call, string previousNote)
        {
            try
            {
                bool noteAdded = false;
                bool CreateNew = false;
                SQLStatement str1 = new SQLStatement();

                // A blank note with no existing NoteID never creates a row. An existing note with
                // blank text still goes through, so that clearing the text of a saved note is
                // stored.
                if (!string.IsNullOrEmpty(call.Notes) || call.NoteID != DG.DB.Utils.Basic.IDNull)
                {
                    // Null becomes empty so that both the Note column and the Equals comparison
                    // below receive a string.
                    if (string.IsNullOrEmpty(call.Notes))
                    {
                        call.Notes = string.Empty;
                    }

                    // One column list (Note, UpdatorID, LastUpdate) serves both the insert and the
                    // update below. Only the insert adds the creator columns, so an update leaves
                    // the original creator and creation date alone.
                    str1.Reset("SCCallNotes");
                    str1.addString("Note", call.Notes);
                    str1.addString("UpdatorID", call.User);
                    // addPreparedString passes GetDate() as an SQL expression, so LastUpdate takes
                    // the database server's clock rather than this process's clock.
                    str1.addPreparedString("LastUpdate", "GetDate()");

                    if (call.NoteID == DG.DB.Utils.Basic.IDNull)
                    { // New note
                        str1.addString("CreatorID", call.User);
                        str1.addPreparedString("CreateDate", "GetDate()");
                        // The value returned by the insert is stored as the new NoteID. Setting
                        // CreateNew makes the block after this branch write that id into SCCalls.
                        call.NoteID = Connection.ExecuteStatement(str1, SQLStatement.StatementType.Insert, true);
                        CreateNew = true;
                    }
                    else if (!previousNote.Equals(call.Notes))
                    { // Update Note
                        // The old row is archived only when previousNote is non-empty. INSERT ...
                        // SELECT copies the row as it stands before the update below, with TypeID
                        // fixed at 1. The row's old LastUpdate is used as both CreateDate and
                        // LastUpdate of the history row, so the history keeps when that text was
                        // saved. This insert must run before the update, or the history row would
                        // receive the new text.
                        if (!string.IsNullOrEmpty(previousNote))
                        {
                            // Add to CallNoteDetails
                            SQLString str2 = new SQLString();
                            str2.Append("INSERT INTO SCCallNoteDetails (NoteID, Note, TypeID, CreatorID, CreateDate, UpdatorID, LastUpdate) ");
                            str2.Append("SELECT NoteID, Note, 1 [TypeID], CreatorID, LastUpdate, UpdatorID, LastUpdate FROM SCCallNotes WHERE NoteID = [@NoteID]");
                            str2.addInt("@NoteID", call.NoteID);
                            Connection.ExecuteSQLString(str2);

                            // Flag Note added
                            noteAdded = true;
                        }

                        // Update CallNote that note was updated
                        str1.Where.Append("NoteID = [@NoteID]");
                        // The update reuses str1's column list built above, limited to this NoteID
                        // by the WHERE clause.
                        str1.Where.addInt("@NoteID", call.NoteID);
                        Connection.ExecuteStatement(str1, SQLStatement.StatementType.Update, false);
                    }
                }

                // At most one of the two follow-ups runs. A new note only links NoteID into
                // SCCalls and leaves NoteCount as it was. An edit that archived earlier text
                // raises NoteCount. An edit whose earlier text was empty updates the note row but
                // is not counted.
                if (CreateNew)
                {
                    // Add reference to new Note entry
                    str1 = new SQLStatement("SCCalls");
                    str1.addInt("NoteID", call.NoteID);
                    str1.Where.Append("CallID=[@CallID]");
                    str1.Where.addInt("@CallID", call.CallID);                    
                    Connection.ExecuteStatement(str1, SQLStatement.StatementType.Update);
                }
                else if (noteAdded)
                {
                    // Increment note count
                    str1 = new SQLStatement("SCCalls");
                    // The new count is the value read earlier plus one, computed here rather than
                    // in SQL. For example, a NoteCount of 3 loaded by the one-argument overload is
                    // written back as 4.
                    str1.addInt("NoteCount", call.NoteCount + 1);
                    str1.Where.Append("CallID=[@CallID]");
                    str1.Where.addInt("@CallID", call.CallID);
                    Connection.ExecuteStatement(str1, SQLStatement.StatementType.Update);
                }
            }
            catch (Exception ex)
            {
                // Any failure is rethrown as a plain Exception whose message starts with
                // WS_Call.SaveNote; only the original message text is carried over.
                throw new Exception("WS_Call.SaveNote, " + ex.Message);
            }
        }

        /// <summary>
        /// Replaces the materials recorded for callID. Existing rows are cleared through
        /// RT_CallMaterialsClear, then each acceptable entry is inserted through
        /// RT_CallMaterialInsert. Each input material produces one SCResults entry that reports
        /// IsValid and, on rejection, a message. Quantity is checked first, then a missing item
        /// number, then the item is validated by item number and, failing that, by alternate
        /// number. DetailID counts inserted rows only, so rejected entries leave no gaps.
        /// </summary>
        public static List<SCResults> SaveMaterials(int callID, List<SCMaterialUsed> materials, List<SCItems> techItemsList, String UserID)
        {
            List<SCResults> results = new List<SCResults>();
            eaCodeType eaCode = new eaCodeType();
            Int_ex call = (Int_ex)0;

            // callID is wrapped in an Int_ex inside an eaCodeType so that it can be passed by
            // reference to pipUtils.ensureCallNumber before any material rows are touched.
            call.setValue(callID);
            eaCode.ID = call;

            pipUtils.ensureCallNumber(ref eaCode);

            try
            {
                // Clear out CallMaterials
                DG.DB.Command command = new DG.DB.Command();
                // The clear runs before any validation. A call whose materials are all rejected
                // therefore ends with no material rows, and a null materials list simply empties
                // the call's materials.
                command.SetProcedure("RT_CallMaterialsClear");

                command.AddInt("@CallID", callID);
                DG.DB.Connection.ExecuteCommand(command);

                // Starts at 0 and is raised just before each insert, so the first inserted row
                // gets DetailID 1. For example, materials [valid, quantity 0, valid] are inserted
                // with DetailIDs 1 and 2.
                Int32 counter = 0;

                if (materials != null)
                {
                    foreach (SCMaterialUsed mat in materials)
                    {
                        SCItems items = new SCItems();

                        // The checks run in this order, so an entry with quantity 0 and no item
                        // number reports only the quantity message. Negative quantities are
                        // rejected the same way as zero.
                        if (mat.Quantity <= 0)
                        {                 
                            SCResults result = new SCResults();
                            result.ItemNumber = mat.ItemNumber;
                            result.IsValid = false;
                            result.StatusMessage = string.Format("Item quantity must be > zero.");
                            results.Add(result);
                        }
                        else if (String.IsNullOrEmpty(mat.ItemNumber))
                        {
                            SCResults result = new SCResults();
                            result.ItemNumber = mat.ItemNumber;
                            result.IsValid = false;
                            result.StatusMessage = string.Format("Item Number is required.");
                            results.Add(result);
                        }
                        else if (!String.IsNullOrEmpty(mat.ItemNumber))
                        {                                                        
                            // Primary lookup by exact item number. Its isValid also requires a
                            // service code and, for serialized items, a serial that has a stock
                            // row in ICInventory. The alternate manufacturer or OEM lookup in the
                            // else branch below runs only when this lookup fails.
                            items = ValidatetItemForMaterialsUsed(mat.ItemNumber, mat.SerialNumber);
                                                                                  
                            // Both branches under a valid item look up the technician assigned to
                            // the call, so every inserted row is tied to that technician's BinID.
                            if (items.isValid)
                            {
                                // Determine Tech's Bin and Warehouse from which item is moved                                   
                                SCItems techBinWarehouse = GetTechnicianBinWarehouseAssignedToServiceCall(callID);

                                //  Check if matching item found in technician's inventory list
                                if (techItemsList.Any(x => x.ItemNumber == mat.ItemNumber))
                                {
                                    // The item is in the technician's list, so the row uses that
                                    // list's ItemID and the status pair 1 and 0 annotated below.
                                    // When the list repeats an item number, First takes the
                                    // earliest entry.
                                    SCItems currentItem = techItemsList.First(s => s.ItemNumber == mat.ItemNumber);

                                    counter++;

                                    // ClearParameters drops the parameters of the previous call on
                                    // this Command, so the object created for the clear can be
                                    // reused for each insert with only its own values.
                                    command.ClearParameters();
                                    command.SetProcedure("RT_CallMaterialInsert");
                                    command.AddInt("@CallID", callID);
                                    command.AddInt("@DetailID", counter);
                                    command.AddInt("@ItemID", currentItem.ItemID);

                                    // A serial is sent only when one was supplied and the
                                    // validated item is serialized; a serial supplied for a
                                    // non-serialized item is not sent.
                                    if (!String.IsNullOrEmpty(mat.SerialNumber) && items.Serialized)
                                    {
                                        command.AddString("@SerialNumber", mat.SerialNumber);
                                    }
                                    command.AddDouble("@Quantity", mat.Quantity);
                                    // BinID comes from the SCTechnicians row of the call's
                                    // technician. If the call has no matching technician row,
                                    // techBinWarehouse keeps the BinID that a new SCItems holds.
                                    command.AddID("@BinID", techBinWarehouse.BinID);
                                    command.AddInt("@UsageStatusID", 1); // 1 = Used
                                    command.AddInt("@DeliveryMethodID", 0); // 0 = Installed
                                    command.AddString("@UserID", UserID);
                                    DG.DB.Connection.ExecuteCommand(command);

                                    SCResults result = new SCResults();
                                    result.ItemNumber = currentItem.ItemNumber;
                                    result.IsValid = true;
                                    results.Add(result);
                                }
                                else
                                {
                                    // The item is valid but is not in the technician's list. The
                                    // row takes its ItemID from validation and uses the status
                                    // pair 2 and 1, and the result reports the catalog item
                                    // number.
                                    counter++;

                                    command.ClearParameters();
                                    command.SetProcedure("RT_CallMaterialInsert");
                                    command.AddInt("@CallID", callID);
                                    command.AddInt("@DetailID", counter);
                                    command.AddInt("@ItemID", items.ItemID);

                                    if (!String.IsNullOrEmpty(mat.SerialNumber) && items.Serialized)
                                    {
                                        command.AddString("@SerialNumber", mat.SerialNumber);
                                    }
                                    command.AddDouble("@Quantity", mat.Quantity);
                                    command.AddID("@BinID", techBinWarehouse.BinID);
                                    command.AddInt("@UsageStatusID", 2);
                                    command.AddInt("@DeliveryMethodID", 1);
                                    command.AddString("@UserID", UserID);
                                    DG.DB.Connection.ExecuteCommand(command);

                                    SCResults result = new SCResults();
                                    result.ItemNumber = items.ItemNumber;
                                    result.IsValid = true;
                                    results.Add(result);                    
                                }
                            }
                            else
                            {
                                // Fallback for a number that is not a valid item: it is looked up
                                // as a manufacturer or OEM number. On success, the matched item's
                                // own ItemNumber, not the number the caller sent, is used from
                                // here on.
                                items = ValidateAlternateItemForMaterialsUsed(mat.ItemNumber, mat.SerialNumber);

                                if (items.isValid)
                                {
                                    // Determine Tech's Bin and Warehouse from which item is moved                                   
                                    SCItems techBinWarehouse = GetTechnicianBinWarehouseAssignedToServiceCall(callID);

                                    //  Check if matching item found in technician's inventory list
                                    if (techItemsList.Any(x => x.ItemNumber == items.ItemNumber))
                                    {
                                        // This branch matches the technician's list on
                                        // items.ItemNumber, the catalog item found through the
                                        // alternate number. The primary branch above matches on
                                        // mat.ItemNumber.
                                        SCItems currentItem = techItemsList.First(s => s.ItemNumber == items.ItemNumber);

                                        counter++;

                                        command.ClearParameters();
                                        command.SetProcedure("RT_CallMaterialInsert");
                                        command.AddInt("@CallID", callID);
                                        command.AddInt("@DetailID", counter);
                                        command.AddInt("@ItemID", currentItem.ItemID);

                                        // The serialized test reads the alternate lookup's item,
                                        // and the serial sent is still the one the caller
                                        // supplied.
                                        if (!String.IsNullOrEmpty(mat.SerialNumber) && items.Serialized)
                                        {
                                            command.AddString("@SerialNumber", mat.SerialNumber);
                                        }
                                        command.AddDouble("@Quantity", mat.Quantity);
                                        command.AddID("@BinID", techBinWarehouse.BinID);
                                        command.AddInt("@UsageStatusID", 1);
                                        command.AddInt("@DeliveryMethodID", 0);
                                        command.AddString("@UserID", UserID);
                                        DG.DB.Connection.ExecuteCommand(command);

                                        SCResults result = new SCResults();
                                        result.ItemNumber = currentItem.ItemNumber;
                                        result.IsValid = true;
                                        results.Add(result);
                                    }
                                    else
                                    {
                                        // Same insert as the primary branch's item-not-held case,
                                        // with the ItemID and ItemNumber taken from the alternate
                                        // match.
                                        counter++;

                                        command.ClearParameters();
                                        command.SetProcedure("RT_CallMaterialInsert");
                                        command.AddInt("@CallID", callID);
                                        command.AddInt("@DetailID", counter);
                                        command.AddInt("@ItemID", items.ItemID);

                                        if (!String.IsNullOrEmpty(mat.SerialNumber) && items.Serialized)
                                        {
                                            command.AddString("@SerialNumber", mat.SerialNumber);
                                        }
                                        command.AddDouble("@Quantity", mat.Quantity);
                                        command.AddID("@BinID", techBinWarehouse.BinID);
                                        command.AddInt("@UsageStatusID", 2);
                                        command.AddInt("@DeliveryMethodID", 1);
                                        command.AddString("@UserID", UserID);
                                        DG.DB.Connection.ExecuteCommand(command);

                                        SCResults result = new SCResults();
                                        result.ItemNumber = items.ItemNumber;
                                        result.IsValid = true;
                                        results.Add(result);
                                    }                                                                
                                }                                
                                else 
                                {
                                    // Both lookups failed. The result echoes the number the caller
                                    // sent, and no row is inserted or counted.
                                    SCResults result = new SCResults();
                                    result.ItemNumber = mat.ItemNumber;
                                    result.IsValid = false;
                                    result.StatusMessage = string.Format("Invalid item record '{0}'.", mat.ItemNumber);
                                    results.Add(result);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // This failure entry carries no ItemNumber, and its message prefix names
                // SaveMaterialsInternal rather than this method.
                SCResults result = new SCResults();
                result.IsValid = false;
                result.StatusMessage = "WS_Call.SaveMaterialsInternal, " + ex.Message;
                results.Add(result);
            }

            // Without an exception the list has exactly one entry per material, in input order. An
            // exception leaves the entries made so far plus one failure entry.
            return results;
        }

        /// <summary>
        /// Runs RT_InventoryForTechnicianSelect for technicianID and maps each returned row into an
        /// SCItems, taking ItemNumber from the PartNumber column. An unsuccessful command yields an
        /// empty list.
        /// </summary>
        public static List<SCItems> GetItemsListForTechnician(int technicianID)
        {
            List<SCItems> itemslist = new List<SCItems>();

            Results rs;
            DG.DB.Command command = new DG.DB.Command();
            command.SetProcedure("RT_InventoryForTechnicianSelect");

            // AddID is used for the technician id here, while other methods pass ids through
            // AddInt. The choice of call is the only difference shown.
            command.AddID("@TechnicianID", technicianID);

            if (DG.DB.Connection.ExecuteCommandWithRs(command, out rs))
            {
                while (rs.HasMoreRecords())
                {
                    SCItems sitem = new SCItems();
                    // BarCode and Description go through NZFieldValue. The other columns are cast
                    // straight from FieldValue, so the procedure is expected to return them
                    // non-null and of the cast type.
                    sitem.BarCode = (String)rs.NZFieldValue("BarCode");
                    sitem.BinID = (int)rs.FieldValue("BinID");
                    sitem.ItemID = (int)rs.FieldValue("ItemID");
                    sitem.Description = (String)rs.NZFieldValue("Description");
                    sitem.ItemNumber = (String)rs.NZFieldValue("PartNumber");
                    sitem.Quantity = Convert.ToDouble(rs.FieldValue("Quantity"));
                    sitem.WarehouseID = (int)rs.FieldValue("WarehouseID");
                    sitem.Serialized = (bool)rs.FieldValue("Serialized");
                    sitem.SerialNumber = (String)rs.FieldValue("SerialNumber");
                    sitem.IsReturnable = (bool)rs.FieldValue("IsReturnable");
                    itemslist.Add(sitem);

                    rs.MoveNext();
                }
            }

            // CloseResults is called whether or not the command succeeded, on whatever rs the call
            // returned.
            Connection.CloseResults(rs);

            return itemslist;
        }

        /// <summary>
        /// Looks up one catalog item by exact item number. isValid is set true only when the item
        /// exists, has a non-empty service code and, if serialized, comes with a serial that
        /// ValidateSerialNumberForMaterialsUsed finds. For an unknown item, a fresh SCItems is
        /// returned with isValid left at its default. Only the first returned row is read.
        /// </summary>
        public static SCItems ValidatetItemForMaterialsUsed(string itemNumber, string serialNumber)
        {
            SCItems itemDetail = new SCItems();

            // Check if item number is valid
            SQLString str = new SQLString(@"SELECT i.Item, i.ItemID, i.Description, ic.ServiceCode, i.Serialized
                                            FROM ICItems i 
                                            LEFT JOIN ICServiceCodes ic ON ic.ServiceCodeID = i.ServiceCodeID 
											LEFT JOIN ICItemBinDefaults icb ON icb.ItemID = i.ItemID
                                            WHERE i.Item = [@ItemNumber]");
            // The item number is bound as a parameter, so it is compared as a value and not
            // spliced into the SQL text.
            str.addString("@ItemNumber", itemNumber);

            Results rs;
            if (Connection.ExecuteSQLStringWithRs(str, out rs))
            {
                // A NULL ServiceCode is kept as null, so the IsNullOrEmpty check below treats NULL
                // and empty text alike.
                itemDetail.ServiceCode = rs.FieldValueIsNull("ServiceCode") ? null : rs.NZFieldValueString("ServiceCode");
                itemDetail.ItemID = rs.FieldValueInt("ItemID");
                itemDetail.ItemNumber = rs.FieldValueString("Item");
                itemDetail.Description = rs.FieldValueString("Description");
                itemDetail.Serialized = rs.FieldValueBool("Serialized");
                // isValid starts true here and is cleared by each failed check below; a later
                // check can only clear it, never set it back to true.
                itemDetail.isValid = true;

                // checks the service code must not be null
                if (string.IsNullOrEmpty(itemDetail.ServiceCode))
                {
                    itemDetail.isValid = false;
                }

                // If itemnumber is valid validate associated serial number
                if (itemDetail.Serialized & itemDetail.isValid)
                {
                    // A serialized item with no serial becomes invalid, as does one whose serial
                    // has no ICInventory row for this ItemID. Non-serialized items ignore
                    // serialNumber.
                    if (!string.IsNullOrEmpty(serialNumber))
                    {
                        if (!ValidateSerialNumberForMaterialsUsed(itemDetail.ItemID, serialNumber).isValid)
                        {
                            itemDetail.isValid = false;
                        }
                    }
                    else
                    {
                        itemDetail.isValid = false;
                    }
                }
            }

            DG.DB.Connection.CloseResults(rs);

            return itemDetail;
        }

        /// <summary>
        /// Applies the same rules as ValidatetItemForMaterialsUsed, but matches the number against
        /// vendor manufacturer numbers or the item's OEMNumber. TOP 1 with ORDER BY MfgMatch DESC,
        /// OEMMatch DESC prefers a manufacturer-number match to an OEM-only match. For example, if
        /// the number is one item's MfgNumber and another item's OEMNumber, the first item is
        /// returned. When the flags tie, no further order is given, so which row comes first is
        /// left to the database.
        /// </summary>
        public static SCItems ValidateAlternateItemForMaterialsUsed(string altItemNumber, string serialNumber)
        {
            SCItems itemDetail = new SCItems();

            // Check if item number is valid
            SQLString str = new SQLString(@"SELECT DISTINCT TOP 1
                           i.Item,
                           i.ItemID,
                           i.Description,                               
                           ic.ServiceCode,          
                           i.Serialized,          
                           CASE WHEN v.mfgNumber = [@AltItemNumber] THEN 1 ELSE 0 END AS MfgMatch,
                           CASE WHEN i.OEMNumber = [@AltItemNumber] THEN 1 ELSE 0 END AS OEMMatch                           
                    FROM ICItems i
                    LEFT JOIN ICItemVendorMfgNumbers v ON v.ItemID = i.ItemID                                        
                    LEFT JOIN ICServiceCodes ic ON ic.ServiceCodeID = i.ServiceCodeID
                    LEFT JOIN ICItemBinDefaults icb ON icb.ItemID = i.ItemID
                    WHERE v.MfgNumber = [@AltItemNumber]
                       OR i.OEMNumber = [@AltItemNumber]                       
                    ORDER BY MfgMatch DESC, OEMMatch DESC ");
            // One parameter fills all four placeholders, so the WHERE test and both CASE flags
            // compare against the same text.
            str.addString("@AltItemNumber", altItemNumber);

            Results rs;
            if (Connection.ExecuteSQLStringWithRs(str, out rs))
            {
                // From here on, the mapping and checks repeat the primary validator, so the
                // returned ItemNumber is the catalog Item and not the alternate number.
                itemDetail.ServiceCode = rs.FieldValueIsNull("ServiceCode") ? null : rs.NZFieldValueString("ServiceCode");
                itemDetail.ItemID = rs.FieldValueInt("ItemID");
                itemDetail.ItemNumber = rs.FieldValueString("Item");
                itemDetail.Description = rs.FieldValueString("Description");
                itemDetail.Serialized = rs.FieldValueBool("Serialized");
                itemDetail.isValid = true;

                // checks the service code must not be null
                if (string.IsNullOrEmpty(itemDetail.ServiceCode))
                {
                    itemDetail.isValid = false;
                }

                // If itemnumber is valid validate associated serial number
                if (itemDetail.Serialized & itemDetail.isValid)
                {
                    // The serial is checked against the matched catalog ItemID, so it must be
                    // stocked under that item and not under the alternate number.
                    if (!string.IsNullOrEmpty(serialNumber))
                    {
                        if (!ValidateSerialNumberForMaterialsUsed(itemDetail.ItemID, serialNumber).isValid)
                        {
                            itemDetail.isValid = false;
                        }
                    }
                    else
                    {
                        itemDetail.isValid = false;
                    }
                }
            }

            DG.DB.Connection.CloseResults(rs);

            return itemDetail;
        }

        /// <summary>
        /// Checks that an ICInventory row exists for this ItemID and serial. The INNER JOINs also
        /// require the row's warehouse, bin and item to exist, so a stock row pointing at a missing
        /// bin is not found. On success it returns the row's item, serial, bin and warehouse with
        /// isValid true. The validators above read only isValid.
        /// </summary>
        public static SCItems ValidateSerialNumberForMaterialsUsed(int itemID, string serialNumber)
        {
            SCItems itemDetail = new SCItems();

            // Check if serialized item and serial number is valid
            SQLString str = new SQLString(@"SELECT it.ItemID, it.Item, it.Serialized, inv.SerialNumber, inv.WarehouseID, w.Warehouse, inv.BinID, b.Bin, inv.Quantity 
                                            FROM ICInventory inv
                                            INNER JOIN ICWarehouses w ON inv.WarehouseID = w.WarehouseID 
                                            INNER JOIN ICBins b ON inv.BinID = b.BinID 
                                            INNER JOIN ICItems it ON inv.ItemID = it.ItemID 
                                            WHERE inv.ItemID = [@ItemID] AND
						                          inv.SerialNumber = [@SerialNumber] ");
            // Both values are parameters, so the serial must match exactly as stored, under the
            // column's collation.
            str.addInt("@ItemID", itemID);
            str.addString("@SerialNumber", serialNumber);

            Results rs;
            if (Connection.ExecuteSQLStringWithRs(str, out rs))
            {                
                itemDetail.ItemID = rs.FieldValueInt("ItemID");
                itemDetail.ItemNumber = rs.FieldValueString("Item");
                itemDetail.SerialNumber = rs.FieldValueString("SerialNumber");
                itemDetail.Serialized = rs.FieldValueBool("Serialized");
                itemDetail.BinID = rs.FieldValueInt("BinID");
                itemDetail.WarehouseID = rs.FieldValueInt("WarehouseID");
                // isValid is set only on this path; a missing row leaves the returned SCItems at
                // its defaults.
                itemDetail.isValid = true;  
            }

            DG.DB.Connection.CloseResults(rs);

            return itemDetail;
        }

        public static bool CheckTicketStatus(string callNumber)
        {
            bool result = true;

            SQLString str = new SQLString("Select c.Status from SCCalls c where CallNumber = [@CallNumber]");
            str.addString("@CallNumber", callNumber);

            Results rs;
            if (Connection.ExecuteSQLStringWithRs(str, out rs))
            {
                // Trimming lets a padded stored code such as "X " still match "X" in the switch.
                var statusResult = rs.NZFieldValueString("Status").Trim();

                switch(statusResult)
                {
                    case "I":
                        result = false;
                        break;
                    case "X":
                        result = false;
                        break;
                    default:
                        result = true;
                        break;
                }
            }
            else
            {
                // An unknown call number counts as not updatable, the same as a refused status.
                result = false;
            }

            Connection.CloseResults(rs);

            return result;
        }

        /// <summary>
        /// Returns an SCItems that carries only TechnicianID. isValid is true when the call exists,
        /// its TechnicianID has a matching SCTechnicians row (the inner join drops the row
        /// otherwise) and the id is positive.
        /// </summary>
        public static SCItems GetTechnicianAssignedToServiceCall(int callID)
        {
            SCItems techStatus = new SCItems();

            SQLString str = new SQLString(@"Select sc.TechnicianID from SCCalls sc
	                                        JOIN SCTechnicians sct on sct.TechnicianID = sc.TechnicianID
	                                        where sc.CallID  = [@CallID]");
            str.addInt("@CallID", callID);

            Results rs;
            if (Connection.ExecuteSQLStringWithRs(str, out rs))
            {
                techStatus.TechnicianID = rs.FieldValueInt("TechnicianID");
                // A zero or negative TechnicianID leaves isValid unset even when a row was read.
                if (techStatus.TechnicianID > 0)
                {
                    techStatus.isValid = true;
                }
            }
            
            DG.DB.Connection.CloseResults(rs);

            return techStatus;
        }

        /// <summary>
        /// Reads the call's technician and that technician's BinID from SCTechnicians. When the
        /// call has no technician, or no matching technician row, the returned SCItems keeps its
        /// defaults and isValid stays unset. SaveMaterials reads only BinID from the result and
        /// does not check isValid.
        /// </summary>
        public static SCItems GetTechnicianBinWarehouseAssignedToServiceCall(int callID)
        {
            SCItems techBinWarehouse = new SCItems();

            SQLString str = new SQLString(@"SELECT WarehouseID, BinID, c.TechnicianID
                                        	FROM SCCalls c
		                                    INNER JOIN SCTechnicians t ON c.TechnicianID = t.TechnicianID
	                                        WHERE c.CallID = [@CallID]");
            str.addInt("@CallID", callID);

            Results rs;
            if (Connection.ExecuteSQLStringWithRs(str, out rs))
            {
                techBinWarehouse.TechnicianID = rs.FieldValueInt("TechnicianID");
                // BinID is copied even when TechnicianID is not positive; only isValid depends on
                // the id check.
                techBinWarehouse.BinID = rs.FieldValueInt("BinID");
                if (techBinWarehouse.TechnicianID > 0)
                {
                    techBinWarehouse.isValid = true;
                }
            }

            DG.DB.Connection.CloseResults(rs);

            return techBinWarehouse;
        }

        /// <summary>
        /// Routes a status request by its code, compared in upper case: D goes to SC_PostDispatch,
        /// OKB to SC_MarkCallOkToBill and CMP to SC_MarkCallComplete. Any other code throws. Every
        /// exception, including the invalid-code one, is rewrapped with an UpdateServiceCallStatus
        /// prefix, so the prefixes stack, for example "UpdateServiceCallStatus, SC_PostDispatch,
        /// ...". A null statusCode throws at ToUpper inside the try and is wrapped the same way.
        /// </summary>
        public static void UpdateServiceCallStatus(string userID, int callID, string statusCode, DateTime statusUpdate)
        {
            try
            {
                if (statusCode.ToUpper() == "D")
                {
                    SC_PostDispatch(userID, callID, statusCode, statusUpdate);
                }
                else if (statusCode.ToUpper() == "OKB")
                {
                    SC_MarkCallOkToBill(userID, callID, statusUpdate);
                }
                else if (statusCode.ToUpper() == "CMP")
                {
                    SC_MarkCallComplete(userID, callID, statusUpdate);
                }
                else
                {
                    // This message is itself caught by the catch below and rethrown with the
                    // method prefix.
                    throw new Exception("Invalid call status. Unable to process call status update.");
                }
            }
            catch(Exception ex)
            {
                throw new Exception("UpdateServiceCallStatus, " + ex.Message);
            }
        }

        /// <summary>
        /// Reads the call's received date and current technician, then refuses a dispatch time
        /// earlier than the received date. After that it runs the SC_PostDispatch procedure inside
        /// a named transaction, with a report-labor id of 0. The call must join to an SCEquipments
        /// row. Otherwise nothing is read, tDate stays DateTime.MinValue, the time check always
        /// passes and the technician id sent is 0.
        /// </summary>
        private static void SC_PostDispatch(string userID, int callID, string statusCode, DateTime statusUpdate)
        {
            int lTechnicianID = 0;
            bool errorlink = false;
            DateTime tDate = DateTime.MinValue;

            try
            {
                SQLString str = new SQLString();
                str.Append(
                            @"SELECT sc.CallID, sc.CallNumber, sc.Date as ReceivedDate, e.EquipmentID, e.EquipmentNumber, sc.TechnicianID
                            FROM SCCalls sc
                            INNER JOIN SCEquipments e on e.EquipmentID = sc.EquipmentID                                                        
                            WHERE sc.CallID = [@CallID]");
                str.addInt("@CallID", callID);

                Results rs;
                if (Connection.ExecuteSQLStringWithRs(str, out rs))
                {
                    // TechnicianID comes from SCCalls, so the call must already have a technician
                    // for the dispatch to name one.
                    lTechnicianID = rs.FieldValueInt("TechnicianID");
                    tDate = rs.FieldValueDateTime("ReceivedDate");
                }
                Connection.CloseResults(rs);

                // Only a strictly earlier time is refused. For example, with a received time of
                // 09:30, a dispatch at 09:15 throws, while a dispatch at 09:30 is accepted.
                if(statusUpdate < tDate)
                {
                    throw new Exception("Dispatch time should not be earlier than call received time.");
                }
                
                // The time check and the read above run before the transaction starts, so a
                // refused dispatch never opens one.
                Connection.BeginTrans("SC_PostDispatch", ref errorlink);

                DG.DB.Command command = new DG.DB.Command();
                command.SetProcedure("SC_PostDispatch");
                command.AddString("@vs_UserID", userID);
                command.AddInt("@vi_TechnicianID", lTechnicianID);
                command.AddInt("@vi_CallID", callID);
                command.AddDateTime("@vd_Date", statusUpdate);
                command.AddInt("@ri_ReportLaborID", 0);
                Connection.ExecuteCommand(command);

                // errorlink reaches BeginTrans and CommitTrans by reference. This method never
                // sets it itself, and the finally block rolls back only when it is true.
                Connection.CommitTrans("SC_PostDispatch", ref errorlink);
            }
            catch (Exception ex)
            {
                // Line breaks in the inner message are replaced by spaces so that the rewrapped
                // message stays on one line. The finally block still runs after this rethrow.
                throw new Exception("SC_PostDispatch, " + ex.Message.Replace("\r\n", " "));
            }
            finally
            {
                if (errorlink) { Connection.RollbackTrans("SC_PostDispatch", errorlink); }
            }
        }

        private static void SC_MarkCallOkToBill(string userID, int callID, DateTime statusUpdate)
        {
            SQLStatement statement = null;
            bool errorlink = false;
            Results prsData = null;

            bool dataretrieved = false;
            bool statusdispatch = false;
            Int32 techID = DG.DB.Utils.Basic.IDNull;
            string callStatus = string.Empty;
            DateTime arrivalTime = DateTime.MinValue;
                        
            try
            {
                dataretrieved = false;
                if (Connection.GetResults("SELECT Status, TechnicianID FROM SCCalls WHERE CallID = " + callID, ref prsData))
                {
                    dataretrieved = true;
                    // Status is trimmed and upper-cased twice from the same row: once to set the
                    // dispatched flag for D, and once as callStatus for the rejection list below.
                    // dataretrieved records that the call row was found.
                    statusdispatch = prsData.FieldValueString("Status").Trim().ToUpper() == "D";
                    callStatus = prsData.FieldValueString("Status").Trim().ToUpper();
                    techID = prsData.FieldValueInt("TechnicianID");
                }
                Connection.CloseResults(prsData);

                // An unknown call leaves callStatus empty and passes this check; whether anything
                // is written is decided later by dataretrieved.
                if (callStatus == "X" || callStatus == "I" || callStatus == "H")
                {
                    throw new Exception("Invalid status update. Call cannot be flagged as 'Ok to Invoice'");
                }

                // When SCCalls does not show D, a row in SCDispatches for the call still counts as
                // dispatched and supplies the technician. It also sets dataretrieved, so the
                // writes below run even when the SCCalls read found nothing.
                if (!statusdispatch)
                {
                    if (Connection.GetResults("SELECT TechnicianID FROM SCDispatches WHERE CallID = " + callID, ref prsData))
                    {
                        dataretrieved = true;
                        statusdispatch = true;
                        techID = prsData.FieldValueInt("TechnicianID"); 
                    }
                    Connection.CloseResults(prsData);
                }

                if (statusdispatch)
                {
                    // SC_VoidDispatch runs its own BeginTrans and CommitTrans pair here, before
                    // this method's transaction begins, and passes true for bAllTechsOnCall.
                    SC_VoidDispatch(techID, true, userID);
                }

                // SC_GetSCQReportLaborsRecord throws when its query fails, and otherwise returns
                // one entry per labor record of the call.
                List<SCReportLabors> labors = SC_GetSCQReportLaborsRecord(callID);

                // Two or more labor entries stop the update before any transaction is opened.
                if (labors.Count > 1)
                {
                    throw new Exception("Multiple labor records exist. Call cannot be flagged as 'Ok to Invoice'.");
                }

                // Check if arrival date is valid if not use the dispatch date                
                if (labors[0].ArrivalDate > DateTime.MinValue)
                {
                    // The labor's own arrival is used when it is later than DateTime.MinValue.
                    // Otherwise arrival becomes dispatch plus one minute; for example, a dispatch
                    // at 10:00 gives an arrival of 10:01, which keeps arrival after dispatch.
                    arrivalTime = labors[0].ArrivalDate;
                }
                else
                {
                    arrivalTime = labors[0].DispatchDate.AddMinutes(1);
                }

                // Validate if TimeStamp returned proper date
                if (labors[0].DispatchDate > statusUpdate || labors[0].ArrivalDate > statusUpdate)
                {
                    // If either the dispatch or the original ArrivalDate is later than
                    // statusUpdate, the departure and close time fall back to DateTime.Now. For
                    // example, an arrival of 14:00 with a statusUpdate of 13:30 closes at the
                    // current clock time. The derived arrivalTime is not part of this test.
                    statusUpdate = DateTime.Now;
                }

                // Update Service call and labor
                Connection.BeginTrans("SC_MarkCallOKtoBill", ref errorlink);
                // When dataretrieved is false nothing is written, yet the transaction is still
                // begun and committed.
                if (dataretrieved)
                {
                    // Every entry built by SC_GetSCQReportLaborsRecord has exists set, so this
                    // update runs whenever a labor entry was returned.
                    if(labors[0].exists)
                    {
                        statement = new SQLStatement();
                        statement.Reset("SCQReportLabors");
                        // ArrivalDate is rewritten with the value chosen above, so a missing
                        // arrival is stored as dispatch plus one minute.
                        statement.addDateTime("ArrivalDate", arrivalTime);
                        statement.addDateTime("DepartureDate", statusUpdate);
                        statement.addDateTime("LastUpdate", DateTime.Now);
                        statement.addString("UpdatorID", userID);
                        statement.Where.Append("ReportLaborID = [@ReportLaborID]");
                        statement.Where.addInt("@ReportLaborID", labors[0].ReportLaborId);
                        Connection.ExecuteStatement(statement, SQLStatement.StatementType.Update);
                        statement = null;
                    }                    
                    
                    statement = new SQLStatement();
                    statement.Reset("SCCalls");
                    // requireMetersOnServiceCall comes from the equipment joined in the labor
                    // query. Such calls are set to CMP here instead of OKB.
                    if (labors[0].requireMetersOnServiceCall)
                    {
                        statement.addString("Status", "CMP");
                    }
                    else
                    {
                        statement.addString("Status", "OKB");
                    }
                    // Int32.MaxValue places the closed call after all others in any ordering by
                    // CallOrder.
                    statement.addInt("CallOrder", Int32.MaxValue);
                    statement.addDateTime("CloseDate", statusUpdate);
                    statement.addDateTime("LastUpdate", DateTime.Now);
                    statement.addString("UpdatorID", userID);                    
                    statement.Where.Append("CallID = [@CallID]");
                    statement.Where.addInt("@CallID", callID);
                    Connection.ExecuteStatement(statement, SQLStatement.StatementType.Update);
                    statement = null;                    
                }
                Connection.CommitTrans("SC_MarkCallOKtoBill", ref errorlink);
            }
            finally
            {
                // The rollback name matches the name given to BeginTrans and CommitTrans above, so
                // all three calls refer to the same named transaction.
                if (errorlink) { Connection.RollbackTrans("SC_MarkCallOKtoBill", errorlink); }
            }
        }

        private static void SC_MarkCallComplete(string userID, int callID, DateTime statusUpdate)
        {
            bool errorlink = false;
            Results prsData = null;

            bool dataretrieved = false;
            bool statusdispatch = false;
            Int32 techID = DG.DB.Utils.Basic.IDNull;
            string callStatus = string.Empty;
            DateTime arrivalTime = DateTime.MinValue;

            try
            {
                Connection.BeginTrans("SC_MarkCallComplete", ref errorlink);

                dataretrieved = false;
                // Same query and flags as in SC_MarkCallOkToBill, but read inside the transaction
                // that was already begun.
                if (Connection.GetResults("SELECT Status, TechnicianID FROM SCCalls WHERE CallID = " + callID, ref prsData))
                {
                    dataretrieved = true;
                    statusdispatch = prsData.FieldValueString("Status").Trim().ToUpper() == "D";
                    callStatus = prsData.FieldValueString("Status").Trim().ToUpper();
                    techID = prsData.FieldValueInt("TechnicianID");
                }
                Connection.CloseResults(prsData);

                if (callStatus == "X" || callStatus == "I" || callStatus == "H")
                {
                    throw new Exception("Invalid status update. Call cannot be flagged as 'Complete'.");
                }

                // A row in SCDispatches counts as dispatched here too, and it also sets
                // dataretrieved, which later enables the writes.
                if (!statusdispatch)
                {
                    if (Connection.GetResults("SELECT TechnicianID FROM SCDispatches WHERE CallID = " + callID, ref prsData))
                    {
                        dataretrieved = true;
                        statusdispatch = true;
                        techID = prsData.FieldValueInt("TechnicianID");
                    }
                    Connection.CloseResults(prsData);
                }

                if (statusdispatch)
                {
                    // This void runs while this method's own transaction is open, which is unlike
                    // the OkToBill path.
                    SC_VoidDispatch(techID, true, userID);
                }

                List<SCReportLabors> labors = SC_GetSCQReportLaborsRecord(callID);

                if (labors.Count > 1)
                {
                    throw new Exception("Multiple labor records exist. Call cannot be flagged as 'Complete'.");
                }

                // Check if arrival date is valid if not use the dispatch date                
                if (labors[0].ArrivalDate > DateTime.MinValue)
                {
                    arrivalTime = labors[0].ArrivalDate;
                }
                else
                {
                    // Same rule as the billing path: a missing arrival becomes dispatch plus one
                    // minute.
                    arrivalTime = labors[0].DispatchDate.AddMinutes(1);
                }

                // Validate if TimeStamp returned proper date
                if (labors[0].DispatchDate > statusUpdate || labors[0].ArrivalDate > statusUpdate)
                {
                    // Falls back to DateTime.Now when either recorded time is later than the
                    // requested status time.
                    statusUpdate = DateTime.Now;
                }

                // Update Service call and labor
                if (dataretrieved)
                {
                    // Update Service call and labor
                    if (labors[0].exists)
                    {
                        // The labor update sets both arrival and departure, so the labor's stored
                        // times are final once the call is complete.
                        SQLStatement statement = new SQLStatement();
                        statement.Reset("SCQReportLabors");
                        statement.addDateTime("ArrivalDate", arrivalTime);
                        statement.addDateTime("DepartureDate", statusUpdate);
                        statement.addDateTime("LastUpdate", DateTime.Now);
                        statement.addString("UpdatorID", userID);
                        statement.Where.Append("ReportLaborID = [@ReportLaborID]");
                        statement.Where.addInt("@ReportLaborID", labors[0].ReportLaborId);
                        Connection.ExecuteStatement(statement, SQLStatement.StatementType.Update);
                    }

                    SQLStatement str = new SQLStatement();
                    str.Reset("SCCalls");
                    // The equipment's meter requirement is not consulted here; CMP is written in
                    // every case.
                    str.addString("Status", "CMP");
                    str.addInt("CallOrder", Int32.MaxValue);
                    str.addDateTime("CloseDate", statusUpdate);
                    str.addDateTime("LastUpdate", DateTime.Now);
                    str.addString("UpdatorID", userID);
                    str.Where.Append("CallID = [@CallID]");
                    str.Where.addInt("@CallID", callID);
                    Connection.ExecuteStatement(str, SQLStatement.StatementType.Update);
                }

                Connection.CommitTrans("SC_MarkCallComplete", ref errorlink);
            }
            finally
            {
                if (errorlink) { Connection.RollbackTrans("SC_MarkCallComplete", errorlink); }
            }
        }

        /// <summary>
        /// Returns the labor records of a call together with the equipment's
        /// RequireMeteronServiceCalls flag. The query groups by ReportLaborID along with the dates,
        /// so each labor record produces its own entry. A failed query throws "SCQReportLabors not
        /// available.", and the status updaters treat more than one entry as an error. Every entry
        /// has exists set to true.
        /// </summary>
        public static List<SCReportLabors> SC_GetSCQReportLaborsRecord(int callID)
        {
            List<SCReportLabors> laborStatus = new List<SCReportLabors>();

            SQLString str = new SQLString();
            // The INNER JOINs to SCCalls and SCEquipments mean that labor on a call with no
            // equipment row is not returned.
            str.Append(@"SELECT r.ReportLaborID, r.CallID, MAX(r.DispatchDate) as DispatchDate, MAX(r.ArrivalDate) as ArrivalDate, MAX(r.DepartureDate) as DepartureDate, e.RequireMeteronServiceCalls
                            FROM SCQReportLabors r
                            INNER JOIN SCCalls sc on sc.CallID = r.CallID
                            INNER JOIN SCEquipments e on e.EquipmentID = sc.EquipmentID        
                            WHERE r.CallID = [@CallID] 
                            GROUP BY r.ReportLaborID, r.CallID, r.DispatchDate, r.ArrivalDate, r.DepartureDate, e.RequireMeteronServiceCalls");
            str.addInt("@CallID", callID);

            Results rs;
            if (Connection.ExecuteSQLStringWithRs(str, out rs))
            {
                while(rs.HasMoreRecords())
                {
                    SCReportLabors labors = new SCReportLabors();
                    // exists marks entries read from the database; the status updaters test it
                    // before updating SCQReportLabors.
                    labors.exists = true;
                    labors.requireMetersOnServiceCall = rs.FieldValueBool("RequireMeteronServiceCalls");
                    labors.CallID = rs.NZFieldValueInt("CallID");
                    labors.ReportLaborId = rs.NZFieldValueInt("ReportLaborID");
                    labors.DispatchDate = rs.NZFieldValueDateTime("DispatchDate");
                    labors.ArrivalDate = rs.NZFieldValueDateTime("ArrivalDate");
                    labors.DepartureDate = rs.NZFieldValueDateTime("DepartureDate");                    
                    laborStatus.Add(labors);

                    rs.MoveNext();
                }
            }
            else
            {
                throw new Exception("SCQReportLabors not available.");
            }

            DG.DB.Connection.CloseResults(rs);

            return laborStatus;
        }

        /// <summary>
        /// Runs the SC_VoidDispatch procedure for a technician inside its own named transaction,
        /// rolling back in finally when errorlink is set. There is no catch, so failures reach the
        /// caller unwrapped. The user id parameter is declared with size 8.
        /// </summary>
        public static void SC_VoidDispatch(int lTechnicianID, bool bAllTechsOnCall, string userID)
        {
            DG.DB.Command oCMD = new DG.DB.Command();
            bool errorlink = false;
            try
            {
                Connection.BeginTrans("SC_VoidDispatch", ref errorlink);
                // The 3 is handed to SetProcedure alongside the procedure name.
                oCMD.SetProcedure("SC_VoidDispatch", 3);
                oCMD.AddString("@vs_UserID", userID, 8);
                oCMD.AddInt("@vi_TechnicianID", lTechnicianID);
                // The flag is forwarded as given; both status updaters pass true.
                oCMD.AddBool("@vb_AllTechsOnCall", bAllTechsOnCall);
                Connection.ExecuteCommand(oCMD);
                oCMD = null;
                Connection.CommitTrans("SC_VoidDispatch", ref errorlink);
            }
            finally
            {
                if (errorlink) { Connection.RollbackTrans("SC_VoidDispatch", errorlink); }
            }
        }

        /// <summary>
        /// Cancels a call through SC_PostCancel, first cutting the comment to its first 255
        /// characters; for example, a 300-character description loses its last 45 characters. A
        /// null cancelDescription throws at Length, and the catch rewraps that like any procedure
        /// error, with the ServiceUtils.Cancel prefix.
        /// </summary>
        public static void Cancel(string userid, int callID, int cancelCodeID, DateTime closeDate, string cancelDescription)
        {
            try
            {
                if (cancelDescription.Length > 255)
                {
                    cancelDescription = cancelDescription.Substring(0, 255);
                }

            // The command is built and run only after trimming, so the procedure never receives
            // more than 255 characters of comment.
            DG.DB.Command command = new DG.DB.Command();
            command.SetProcedure("SC_PostCancel");
            command.AddString("@vs_UserID", userid);
            command.AddInt("@vi_CallID", callID);
            command.AddInt("@vi_CancelCodeID", cancelCodeID);
            command.AddDateTime("@vd_CancelDate", closeDate);
            command.AddString("@vs_Comments", cancelDescription);
            Connection.ExecuteCommand(command);
            }
            catch(Exception ex)
            {
                throw new Exception("ServiceUtils.Cancel, " + ex.Message);
            }
        }

        /// <summary>
        /// Runs ESN_GetInvoiceDetail for one invoice number and turns each returned row into an
        /// ESN_InvoiceDetail. Each entry carries both header values (dates, totals, mail-to
        /// address) and line values (item, quantity, prices). Column names are the procedure's
        /// display names, with spaces. Text columns that may be NULL are tested with
        /// FieldValueIsNull, so NULL stays null instead of whatever NZFieldValueString returns for
        /// it.
        /// </summary>
        public static List<ESN_InvoiceDetail> GetInvoiceDetail(string sInvoiceNumber)
        {
            try
            {
                List<ESN_InvoiceDetail> invoiceList = new List<ESN_InvoiceDetail>();
                DG.DB.Command command = new DG.DB.Command();
                command.SetProcedure("ESN_GetInvoiceDetail");
                command.AddString("@vs_InvoiceNumber", sInvoiceNumber);

                DG.DB.Results results;
                if (DG.DB.Connection.ExecuteCommandWithRs(command, out results))
                {
                    while (results.HasMoreRecords())
                    {
                        ESN_InvoiceDetail invoice = new ESN_InvoiceDetail();

                        // Every column read below must exist in the procedure's result, or the
                        // accessor fails and the catch rewraps the error.
                        invoice.InvoiceID = results.NZFieldValueID("InvoiceID");
                        invoice.InvoiceNumber = results.NZFieldValueString("Invoice Number");
                        invoice.InvoiceDate = results.NZFieldValueDateTime("Invoice Date");
                        invoice.BillToCustomerNumber = results.FieldValueIsNull("Bill To Customer Number") ? null : results.NZFieldValueString("Bill To Customer Number");
                        invoice.ShipToCustomerNumber = results.FieldValueIsNull("Ship To Customer Number") ? null : results.NZFieldValueString("Ship To Customer Number");
                        invoice.SalesRepNumber = results.FieldValueIsNull("Sales Rep Number") ? null : results.NZFieldValueString("Sales Rep Number");
                        invoice.Description = results.NZFieldValueString("Desc");
                        invoice.Item = results.FieldValueIsNull("Item id") ? null : results.NZFieldValueString("Item id");
                        invoice.EquipmentNumber = results.FieldValueIsNull("Asset id") ? null : results.NZFieldValueString("Asset id");
                        invoice.Location = results.FieldValueIsNull("Location") ? null : results.NZFieldValueString("Location");
                        invoice.UnitOfMeasure = results.FieldValueIsNull("Unit of Measure") ? null : results.NZFieldValueString("Unit of Measure");
                        invoice.Quantity = results.NZFieldValueDouble("Quantity");
                        invoice.UnitPrice = results.NZFieldValueDouble("Unit Price");
                        invoice.ExtendedPrice = results.NZFieldValueDouble("Extended Price");
                        invoice.ContractType = results.FieldValueIsNull("Contract type") ? null : results.NZFieldValueString("Contract type");
                        invoice.CoveragePeriodFromDate = results.NZFieldValueDateTime("Coverage period from date");
                        invoice.CoveratePeriodToDate = results.NZFieldValueDateTime("Coverage period to date");
                        invoice.ContractNumber = results.FieldValueIsNull("Contract id") ? null : results.NZFieldValueString("Contract id");
                        invoice.MeterCode = results.FieldValueIsNull("Meter code") ? null : results.NZFieldValueString("Meter code");
                        invoice.PreviousMeter = results.NZFieldValueDouble("Previous meter");
                        invoice.PreviousMeterDate = results.NZFieldValueDateTime("Previous meter date");
                        invoice.CurrentMeter = results.NZFieldValueDouble("Current meter");
                        invoice.ServiceCopies = results.NZFieldValueDouble("Service copies");
                        invoice.CurrentMeterDate = results.NZFieldValueDateTime("Current meter date");
                        invoice.ContractedUsage = results.NZFieldValueDouble("Contracted usage");
                        invoice.CallNumber = results.FieldValueIsNull("Call id") ? null : results.NZFieldValueString("Call id");
                        // ChargeType is read through FieldValueString, without the NULL test used
                        // on the nullable text columns around it.
                        invoice.ChargeType = results.FieldValueString("Charge type");
                        invoice.MeterGroupId = results.NZFieldValueID("Meter group id");
                        invoice.MeterGroupName = results.NZFieldValueString("Meter group name");
                        invoice.Attention = results.NZFieldValueString("Attention");
                        invoice.DueDate = results.NZFieldValueDateTime("DueDate");
                        invoice.Total = results.NZFieldValueDouble("Total");
                        invoice.BalanceDue = results.NZFieldValueDouble("BalanceDue");
                        invoice.PONumber = results.NZFieldValueString("PONumber");
                        invoice.Tax = results.NZFieldValueDouble("Tax");
                        invoice.PaymentTerms = results.NZFieldValueString("PaymentTerms");

                        // The five AL_ columns are passed in this order: customer name, address,
                        // city, state, zip.
                        invoice.AssetLocation = new ESN_AssetLocation(results.NZFieldValueString("AL_CustomerName"),results.NZFieldValueString("AL_Address"), results.NZFieldValueString("AL_City"), 
                            results.NZFieldValueString("AL_State"), results.NZFieldValueString("AL_Zip"));

                        invoice.StartDate = results.NZFieldValueDateTime("StartDate");
                        invoice.ExpirationDate = results.NZFieldValueDateTime("ExpirationDate");
                        invoice.ContactName = results.NZFieldValueString("ContactName");
                        invoice.ContactPhone = results.NZFieldValueString("ContactPhone");
                        invoice.MailToAttn = results.NZFieldValueString("MailToAttn");
                        invoice.MailToName = results.NZFieldValueString("MailToName");
                        invoice.MailToAddress = results.NZFieldValueString("MailToAddress");
                        invoice.MailToCity = results.NZFieldValueString("MailToCity");
                        invoice.MailToState = results.NZFieldValueString("MailToState");
                        invoice.MailToZip = results.NZFieldValueString("MailToZip");
                        invoice.MailToCountry = results.NZFieldValueString("MailToCountry");
                        invoice.MeterType = results.FieldValueIsNull("Meter Type") ? null : results.NZFieldValueString("Meter Type");

                        invoiceList.Add(invoice);
                        results.MoveNext();
                    }
                }

                DG.DB.Connection.CloseResults(results);
                return invoiceList;
            }
            catch (Exception ex)
            {
                // Only the message of the original error is kept, prefixed with the method name.
                throw new Exception("ServiceUtils.GetInvoiceDetail, " + ex.Message);
            }
        }

        /// <summary>
        /// Uses the same field-for-field mapping as GetInvoiceDetail, but reads from
        /// ESN_GetCustomerInvoiceDetail. Each method maps the rows itself, so a column change must
        /// be made here, in GetInvoiceDetail, and in GetInvoiceDetail2 for the subset that method
        /// reads.
        /// </summary>
        public static List<ESN_InvoiceDetail> GetCustomerInvoiceDetail(string sInvoiceNumber)
        {
            try
            {
                List<ESN_InvoiceDetail> invoiceList = new List<ESN_InvoiceDetail>();
                DG.DB.Command command = new DG.DB.Command();
                command.SetProcedure("ESN_GetCustomerInvoiceDetail");
                command.AddString("@vs_InvoiceNumber", sInvoiceNumber);

                DG.DB.Results results;
                if (DG.DB.Connection.ExecuteCommandWithRs(command, out results))
                {
                    while (results.HasMoreRecords())
                    {
                        ESN_InvoiceDetail invoice = new ESN_InvoiceDetail();

                        invoice.InvoiceID = results.NZFieldValueID("InvoiceID");
                        invoice.InvoiceNumber = results.NZFieldValueString("Invoice Number");
                        invoice.InvoiceDate = results.NZFieldValueDateTime("Invoice Date");
                        invoice.BillToCustomerNumber = results.FieldValueIsNull("Bill To Customer Number") ? null : results.NZFieldValueString("Bill To Customer Number");
                        invoice.ShipToCustomerNumber = results.FieldValueIsNull("Ship To Customer Number") ? null : results.NZFieldValueString("Ship To Customer Number");
                        invoice.SalesRepNumber = results.FieldValueIsNull("Sales Rep Number") ? null : results.NZFieldValueString("Sales Rep Number");
                        invoice.Description = results.NZFieldValueString("Desc");
                        invoice.Item = results.FieldValueIsNull("Item id") ? null : results.NZFieldValueString("Item id");
                        invoice.EquipmentNumber = results.FieldValueIsNull("Asset id") ? null : results.NZFieldValueString("Asset id");
                        invoice.Location = results.FieldValueIsNull("Location") ? null : results.NZFieldValueString("Location");
                        invoice.UnitOfMeasure = results.FieldValueIsNull("Unit of Measure") ? null : results.NZFieldValueString("Unit of Measure");
                        invoice.Quantity = results.NZFieldValueDouble("Quantity");
                        invoice.UnitPrice = results.NZFieldValueDouble("Unit Price");
                        invoice.ExtendedPrice = results.NZFieldValueDouble("Extended Price");
                        invoice.ContractType = results.FieldValueIsNull("Contract type") ? null : results.NZFieldValueString("Contract type");
                        invoice.CoveragePeriodFromDate = results.NZFieldValueDateTime("Coverage period from date");
                        invoice.CoveratePeriodToDate = results.NZFieldValueDateTime("Coverage period to date");
                        invoice.ContractNumber = results.FieldValueIsNull("Contract id") ? null : results.NZFieldValueString("Contract id");
                        invoice.MeterCode = results.FieldValueIsNull("Meter code") ? null : results.NZFieldValueString("Meter code");
                        invoice.PreviousMeter = results.NZFieldValueDouble("Previous meter");
                        invoice.PreviousMeterDate = results.NZFieldValueDateTime("Previous meter date");
                        invoice.CurrentMeter = results.NZFieldValueDouble("Current meter");
                        invoice.ServiceCopies = results.NZFieldValueDouble("Service copies");
                        invoice.CurrentMeterDate = results.NZFieldValueDateTime("Current meter date");
                        invoice.ContractedUsage = results.NZFieldValueDouble("Contracted usage");
                        invoice.CallNumber = results.FieldValueIsNull("Call id") ? null : results.NZFieldValueString("Call id");
                        invoice.ChargeType = results.FieldValueString("Charge type");
                        invoice.MeterGroupId = results.NZFieldValueID("Meter group id");
                        invoice.MeterGroupName = results.NZFieldValueString("Meter group name");
                        invoice.Attention = results.NZFieldValueString("Attention");
                        invoice.DueDate = results.NZFieldValueDateTime("DueDate");
                        invoice.Total = results.NZFieldValueDouble("Total");
                        invoice.BalanceDue = results.NZFieldValueDouble("BalanceDue");
                        invoice.PONumber = results.NZFieldValueString("PONumber");
                        invoice.Tax = results.NZFieldValueDouble("Tax");
                        invoice.PaymentTerms = results.NZFieldValueString("PaymentTerms");

                        invoice.AssetLocation = new ESN_AssetLocation(results.NZFieldValueString("AL_CustomerName"),results.NZFieldValueString("AL_Address"), results.NZFieldValueString("AL_City"),
                            results.NZFieldValueString("AL_State"), results.NZFieldValueString("AL_Zip"));

                        invoice.StartDate = results.NZFieldValueDateTime("StartDate");
                        invoice.ExpirationDate = results.NZFieldValueDateTime("ExpirationDate");
                        invoice.ContactName = results.NZFieldValueString("ContactName");
                        invoice.ContactPhone = results.NZFieldValueString("ContactPhone");
                        invoice.MailToAttn = results.NZFieldValueString("MailToAttn");
                        invoice.MailToName = results.NZFieldValueString("MailToName");
                        invoice.MailToAddress = results.NZFieldValueString("MailToAddress");
                        invoice.MailToCity = results.NZFieldValueString("MailToCity");
                        invoice.MailToState = results.NZFieldValueString("MailToState");
                        invoice.MailToZip = results.NZFieldValueString("MailToZip");
                        invoice.MailToCountry = results.NZFieldValueString("MailToCountry");
                        invoice.MeterType = results.FieldValueIsNull("Meter Type") ? null : results.NZFieldValueString("Meter Type");

                        invoiceList.Add(invoice);
                        results.MoveNext();
                    }
                }

                DG.DB.Connection.CloseResults(results);
                return invoiceList;
            }
            catch (Exception ex)
            {
                throw new Exception("ServiceUtils.GetCustomerInvoiceDetail, " + ex.Message);
            }
        }

        /// <summary>
        /// Calls the same ESN_GetInvoiceDetail procedure as GetInvoiceDetail but maps only the
        /// line-level columns, from InvoiceID through Call id. The remaining ESN_InvoiceDetail
        /// members keep their defaults. Its error prefix is the same as GetInvoiceDetail's.
        /// </summary>
        public static List<ESN_InvoiceDetail> GetInvoiceDetail2(string sInvoiceNumber, List<KeyValuePair<string, string>> additionalParameters)
        {
            try
            {
                List<ESN_InvoiceDetail> invoiceList = new List<ESN_InvoiceDetail>();
                DG.DB.Command command = new DG.DB.Command();
                command.SetProcedure("ESN_GetInvoiceDetail");
                command.AddString("@vs_InvoiceNumber", sInvoiceNumber);

                DG.DB.Results results;
                if (DG.DB.Connection.ExecuteCommandWithRs(command, out results))
                {
                    while (results.HasMoreRecords())
                    {
                        ESN_InvoiceDetail invoice = new ESN_InvoiceDetail();

                        invoice.InvoiceID = results.NZFieldValueID("InvoiceID");
                        invoice.InvoiceNumber = results.NZFieldValueString("Invoice Number");
                        invoice.InvoiceDate = results.NZFieldValueDateTime("Invoice Date");
                        invoice.BillToCustomerNumber = results.FieldValueIsNull("Bill To Customer Number") ? null : results.NZFieldValueString("Bill To Customer Number");
                        invoice.ShipToCustomerNumber = results.FieldValueIsNull("Ship To Customer Number") ? null : results.NZFieldValueString("Ship To Customer Number");
                        invoice.SalesRepNumber = results.FieldValueIsNull("Sales Rep Number") ? null : results.NZFieldValueString("Sales Rep Number");
                        invoice.Description = results.NZFieldValueString("Desc");
                        invoice.Item = results.FieldValueIsNull("Item id") ? null : results.NZFieldValueString("Item id");
                        invoice.EquipmentNumber = results.FieldValueIsNull("Asset id") ? null : results.NZFieldValueString("Asset id");
                        invoice.Location = results.FieldValueIsNull("Location") ? null : results.NZFieldValueString("Location");
                        invoice.UnitOfMeasure = results.FieldValueIsNull("Unit of Measure") ? null : results.NZFieldValueString("Unit of Measure");
                        invoice.Quantity = results.NZFieldValueDouble("Quantity");
                        invoice.UnitPrice = results.NZFieldValueDouble("Unit Price");
                        invoice.ExtendedPrice = results.NZFieldValueDouble("Extended Price");
                        invoice.ContractType = results.FieldValueIsNull("Contract type") ? null : results.NZFieldValueString("Contract type");
                        invoice.CoveragePeriodFromDate = results.NZFieldValueDateTime("Coverage period from date");
                        invoice.CoveratePeriodToDate = results.NZFieldValueDateTime("Coverage period to date");
                        invoice.ContractNumber = results.FieldValueIsNull("Contract id") ? null : results.NZFieldValueString("Contract id");
                        invoice.MeterCode = results.FieldValueIsNull("Meter code") ? null : results.NZFieldValueString("Meter code");
                        invoice.PreviousMeter = results.NZFieldValueDouble("Previous meter");
                        invoice.PreviousMeterDate = results.NZFieldValueDateTime("Previous meter date");
                        invoice.CurrentMeter = results.NZFieldValueDouble("Current meter");
                        invoice.ServiceCopies = results.NZFieldValueDouble("Service copies");
                        invoice.CurrentMeterDate = results.NZFieldValueDateTime("Current meter date");
                        invoice.ContractedUsage = results.NZFieldValueDouble("Contracted usage");
                        invoice.CallNumber = results.FieldValueIsNull("Call id") ? null : results.NZFieldValueString("Call id");

                        invoiceList.Add(invoice);
                        results.MoveNext();
                    }
                }

                DG.DB.Connection.CloseResults(results);
                return invoiceList;
            }
            catch (Exception ex)
            {
                throw new Exception("ServiceUtils.GetInvoiceDetail, " + ex.Message);
            }
        }

        /// <summary>
        /// Passes dtStartDate and ten include flags to ESN_GetServiceTypesList and maps every
        /// returned row the same way, from Type, Name, Description and AssociatedCode, into one
        /// flat list in the procedure's row order. Which rows appear is decided entirely by the
        /// procedure; nothing is filtered here. Errors are prefixed with
        /// ServiceUtils.GetTALVIVEXServiceTypes.
        /// </summary>
        public static List<ESN_ServiceType> GetServiceTypes(
            DateTime dtStartDate, 
            bool bIncludeCallTypes, 
            bool bIncludeProblemCodes, 
            bool bIncludeRepairCodes, 
            bool bIncludeCallStatuses, 
            bool bIncludePriorities, 
            bool bIncludeActivityCodes, 
            bool bIncludeJobTitleCodes, 
            bool bIncludeOnHoldCodes, 
            bool includeCancelCodes,
            bool includeBillCodes)
        {
            try
            {
                List<ESN_ServiceType> serviceTypes = new List<ESN_ServiceType>();

                DG.DB.Command command = new DG.DB.Command();
                command.SetProcedure("ESN_GetServiceTypesList");
                command.AddDateTime("@vd_StartDateTime", dtStartDate);
                command.AddBool("@vb_IncludeCallTypes", bIncludeCallTypes);
                command.AddBool("@vb_IncludeProblemCodes", bIncludeProblemCodes);
                command.AddBool("@vb_IncludeRepairCodes", bIncludeRepairCodes);
                command.AddBool("@vb_IncludeCallStatuses", bIncludeCallStatuses);
                command.AddBool("@vb_IncludePriorities", bIncludePriorities);
                command.AddBool("@vb_IncludeActivityCodes", bIncludeActivityCodes);
                command.AddBool("@vb_IncludeJobTitleCodes", bIncludeJobTitleCodes);
                command.AddBool("@vb_IncludeOnHoldCodes", bIncludeOnHoldCodes);
                command.AddBool("@vb_IncludeCancelCodes", includeCancelCodes);
                command.AddBool("@vb_IncludeBillCodes", includeBillCodes);
                DG.DB.Results results;

                if (DG.DB.Connection.ExecuteCommandWithRs(command, out results))
                {
                    while (results.HasMoreRecords())
                    {
                        ESN_ServiceType serviceType = new ESN_ServiceType();
                        // Type and Name are stored in ServiceType and ServiceTypeCode
                        // respectively; the property names differ from the column names.
                        serviceType.ServiceType = results.NZFieldValueString("Type");
                        serviceType.ServiceTypeCode = results.NZFieldValueString("Name");
                        serviceType.ServiceTypeDescription = results.NZFieldValueString("Description");
                        serviceType.AssociatedCode = results.NZFieldValueString("AssociatedCode");

                        serviceTypes.Add(serviceType);
                        results.MoveNext();
                    }
                }

                DG.DB.Connection.CloseResults(results);

                return serviceTypes;
            }
            catch (Exception ex)
            {
                throw new Exception("ServiceUtils.GetTALVIVEXServiceTypes, " + ex.Message);
            }
        }

        /// <summary>
        /// Overload for looking up a single ticket number. Every other filter is null or
        /// DateTime.MinValue, openCallsOnly is false, and extra detail is requested.
        /// </summary>
        public static List<ESN_TALVIVEXTicketDetails> GetTALVIVEXTicketDetailsList(string sTicketNumber)
        {
            return GetTALVIVEXTicketDetailsList(null, null, null, null, null, null, null, null, DateTime.MinValue, sTicketNumber, false, true);
        }

        /// <summary>
        /// Runs ESN_TALVIVEX_TicketDetailsList with optional filters and builds one
        /// ESN_TALVIVEXTicketDetails per row of the first result set. With bIncludeExtraDetail, it
        /// then reads three more result sets in a fixed order: codes, parts, then labors. Each of
        /// those rows is attached to the ticket whose TicketDetailID matches. The order of the
        /// NextResults calls must follow the procedure's result-set order. A detail row whose
        /// TicketDetailID is not among the tickets makes First throw, and the catch rewraps that
        /// error.
        /// </summary>
        public static List<ESN_TALVIVEXTicketDetails> GetTALVIVEXTicketDetailsList(string technicianNumber, string queueNumber, string priority, string ticketStatus, string ticketCallType, string assignedTo, string customerNumber, string customerName, DateTime dateTime, string ticketNumber, bool openCallsOnly, bool bIncludeExtraDetail)
        {
            try
            {
                DG.DB.Results rs;                

                List<ESN_TALVIVEXTicketDetails> ticketDetailList = new List<ESN_TALVIVEXTicketDetails>();
                DG.DB.Command command = new DG.DB.Command();
                command.SetProcedure("[ESN_TALVIVEX_TicketDetailsList]");
                // AddZNString and AddZNDateTime carry the optional filters; the single-ticket
                // overload passes null and DateTime.MinValue through them.
                command.AddZNString("@vs_TechnicianNumber", technicianNumber);
                command.AddZNString("@vs_QueueName", queueNumber);
                command.AddZNString("@vs_Priority", priority);
                command.AddZNString("@vs_TicketStatus", ticketStatus);
                command.AddZNString("@vs_TicketCallType", ticketCallType);
                command.AddZNString("@vs_AssignedTo", assignedTo);
                command.AddZNString("@vs_CustomerNumber", customerNumber);
                command.AddZNString("@vs_CustomerName", customerName);
                command.AddZNDateTime("@vd_DateTime", dateTime);
                command.AddZNString("@vs_TicketNumber", ticketNumber);
                command.AddBool("@vb_OpenCallsOnly", openCallsOnly);
                command.AddBool("@vb_IncludeExtraDetail", bIncludeExtraDetail);

                if (DG.DB.Connection.ExecuteCommandWithRs(command, out rs))
                {
                    //Build basic objects
                    while (rs.HasMoreRecords())
                    {
                        // Ticket objects are created fresh for each row, and their ProblemCodes,
                        // SolutionCodes, Parts and Labors collections are filled from the later
                        // result sets.
                        ESN_TALVIVEXTicketDetails ticketDetail = new ESN_TALVIVEXTicketDetails();
                        ticketDetail.TicketDetailID = rs.NZFieldValueInt("TicketDetailID");
                        ticketDetail.TechnicianNumber = rs.NZFieldValueString("TechnicianNumber");
                        ticketDetail.QueueName = rs.NZFieldValueString("QueueName");
                        ticketDetail.Priority = rs.NZFieldValueString("Priority");
                        ticketDetail.TicketStatus = rs.NZFieldValueString("TicketStatus");
                        ticketDetail.TicketCallType = rs.NZFieldValueString("CallType");
                        ticketDetail.AssignedTo = rs.NZFieldValueString("AssignedTo");
                        ticketDetail.CustomerNumber = rs.NZFieldValueString("CustomerNumber");
                        ticketDetail.CustomerName = rs.NZFieldValueString("CustomerName");
                        ticketDetail.DateTime = rs.NZFieldValueDateTime("DeltaDateTime");
                        ticketDetail.TicketNumber = rs.NZFieldValueString("TicketNumber");
                        ticketDetail.TicketEnteredDate = rs.NZFieldValueDateTime("DateEntered");
                        ticketDetail.TicketDescription = rs.NZFieldValueString("TicketDescription");
                        ticketDetail.PriorityRank = rs.NZFieldValueString("PriorityRank");
                        ticketDetail.Location = rs.NZFieldValueString("Location");
                        ticketDetail.CallerName = rs.NZFieldValueString("CallerName");
                        ticketDetail.CallerPhoneNumber = rs.NZFieldValueString("CallerPhone");
                        ticketDetail.WorkOrderNumber = rs.NZFieldValueString("WorkOrderNumber");
                        ticketDetail.RequiredDate = rs.NZFieldValueDateTime("RequiredDate");
                        ticketDetail.BillCode = rs.NZFieldValueString("BillCode");
                        ticketDetail.CallerEmail = rs.NZFieldValueString("CallerEmail");
                        ticketDetail.ContractNumber = rs.NZFieldValueString("ContractNumber");
                        ticketDetail.AssetNumber = rs.NZFieldValueString("AssetNumber");
                        ticketDetail.AssetDescription = rs.NZFieldValueString("AssetDescription");
                        ticketDetail.AssetSerial = rs.NZFieldValueString("AssetSerial");
                        ticketDetail.TicketLastUpdated = rs.NZFieldValueDateTime("TicketLastUpdated");
                        ticketDetail.PONumber = rs.NZFieldValueString("PONumber");
                        ticketDetail.OnHoldCode = rs.NZFieldValueString("OnHoldCode");

                        ticketDetailList.Add(ticketDetail);
                        rs.MoveNext();
                    }

                    //Build problems/solutions, parts and labors
                    if (bIncludeExtraDetail)
                    {
                        //Problems and solutions
                        rs.NextResults();
                        // Only rows whose CodeType is exactly "Problem" or "Solution" are
                        // attached; the match is case-sensitive, and any other CodeType is
                        // skipped.
                        while (rs.HasMoreRecords())
                        {
                            //WOT_CategoryType_Problem
                            if (rs.NZFieldValueString("CodeType") == "Problem")
                            {
                                // The lambda reads rs when First runs, which is while the current
                                // row is in place, so the lookup must happen before MoveNext. Each
                                // lookup scans the ticket list from the start.
                                ticketDetailList.First(x => x.TicketDetailID == rs.NZFieldValueInt("TicketDetailID")).ProblemCodes.Add(rs.NZFieldValueString("Code"));
                            }
                            //WOT_CategoryType_Solution
                            else if (rs.NZFieldValueString("CodeType") == "Solution")
                            {
                                ticketDetailList.First(x => x.TicketDetailID == rs.NZFieldValueInt("TicketDetailID")).SolutionCodes.Add(rs.NZFieldValueString("Code"));
                            }
                            rs.MoveNext();
                        }

                        //Parts
                        rs.NextResults();
                        // Each part row adds a part to one ticket, so a ticket may hold several
                        // parts or none.
                        while (rs.HasMoreRecords())
                        {
                            ESN_TALVIVEXTicketPart ticketPart = new ESN_TALVIVEXTicketPart();
                            ticketPart.ItemNumber = rs.NZFieldValueString("ItemNumber");
                            ticketPart.ItemDescription = rs.NZFieldValueString("ItemDescription");
                            ticketPart.UsageType = rs.NZFieldValueString("UsageType");

                            ticketDetailList.First(x => x.TicketDetailID == rs.NZFieldValueInt("TicketDetailID")).Parts.Add(ticketPart);
                            rs.MoveNext();
                        }

                        //Labors
                        rs.NextResults();
                        // Labor rows are attached the same way as parts, through a TicketDetailID
                        // match against the first result set.
                        while (rs.HasMoreRecords())
                        {
                            ESN_TALVIVEXTicketLabor ticketLabor = new ESN_TALVIVEXTicketLabor();
                            ticketLabor.StartDateTime = rs.NZFieldValueDateTime("StartDateTime");
                            ticketLabor.DispatchDateTime = rs.NZFieldValueDateTime("DispatchDateTime");
                            ticketLabor.StopDateTime = rs.NZFieldValueDateTime("StopDateTime");
                            ticketLabor.TotalTime = rs.NZFieldValueDouble("TotalTime");
                            ticketLabor.Description = rs.NZFieldValueString("Description");
                            ticketLabor.TechnicianNumber = rs.NZFieldValueString("TechnicianNumber");
                            ticketLabor.TechnicianName = rs.NZFieldValueString("TechnicianName");
                            ticketLabor.ActivityCode = rs.NZFieldValueString("ActivityCode");

                            ticketDetailList.First(x => x.TicketDetailID == rs.NZFieldValueInt("TicketDetailID")).Labors.Add(ticketLabor);
                            rs.MoveNext();
                        }
                    }
                }

                // CloseResults is reached only after every result set that was requested has been
                // read.
                DG.DB.Connection.CloseResults(rs);

                return ticketDetailList;
            }
            catch (Exception ex)
            {
                throw new Exception("ServiceUtils.GetTALVIVEXTicketDetails, " + ex.Message);
            }
        }

        public static void AssignTechToTicket(string callNumber, string technicianNumber)
        {
            int callID = 0;
            int agentID = 0;

            SQLString str = new SQLString("SELECT CallID, Status FROM SCCalls WHERE CallNumber=[@CallNumber]");
            str.addString("@CallNumber", callNumber);

            Results rs;
            if (Connection.ExecuteSQLStringWithRs(str, out rs))
            {
                callID = rs.NZFieldValueID("CallID");
                // A row whose CallID reads as zero or less is treated the same as no row.
                if (callID <= 0)
                { // Not a valid call
                    throw new System.ApplicationException(SolmeNo.Resources.ResErrors.CALL_NUMBER_NOT_FOUND);
                }

                // Check for valid call status
                string staus = rs.NZFieldValueString("Status").Trim();
                // D is refused here, whereas the status updaters accept D and void the dispatch; a
                // call already showing D cannot be given a technician through this method.
                if ("X".Equals(staus) || "H".Equals(staus) || "I".Equals(staus) || "D".Equals(staus))
                { // Status not viable for Tech addition
                    throw new System.ApplicationException(SolmeNo.Resources.ResErrors.CALL_STATUS_INVALID_UPDATE_TECH);
                }
            }
            else
            { // Not a valid call
                throw new System.ApplicationException(SolmeNo.Resources.ResErrors.CALL_NUMBER_NOT_FOUND);
            }

            // The technician is resolved through SHAgents by AgentNumber, and its AgentID is what
            // gets written into SCCalls.TechnicianID.
            str = new SQLString("SELECT AgentID FROM SHAgents WHERE AgentNumber=[@AgentNumber]");
            str.addString("@AgentNumber", technicianNumber);
            if (Connection.ExecuteSQLStringWithRs(str, out rs))
            {
                agentID = rs.NZFieldValueID("AgentID");
                if (agentID <= 0)
                { // Not a valid agent
                    throw new System.ApplicationException(SolmeNo.Resources.ResErrors.TECHNICIAN_NOT_FOUND);
                }
            }
            else
            { // Not a valid agent
                throw new System.ApplicationException(SolmeNo.Resources.ResErrors.TECHNICIAN_NOT_FOUND);
            }

            // Store data
            str = new SQLString("UPDATE SCCalls SET TechnicianID=[@TechID] WHERE CallID=[@CallID]");
            // Both ids were checked to be positive above, so the update always targets a resolved
            // call and agent.
            str.addID("@TechID", agentID);
            str.addID("@CallID", callID);
            try
            {
                Connection.ExecuteSQLString(str);
            }
            catch (Exception ce)
            {
                // The update error is turned into a resource message with the three placeholders
                // replaced, in that order, by the technician number, the call number and the
                // original message.
                throw new System.ApplicationException(SolmeNo.Resources.ResErrors.FAILED_TO_ADD_TECH_TO_CALL
                    .Replace("[TECHNICIAN]", technicianNumber)
                    .Replace("[CALLNUMBER]", callNumber)
                    .Replace("[EXCEPTION]", ce.Message));
            }
        }

        /// <summary>
        /// Returns the activity code linked to a call type through SCCallTypes.ActivityCodeID.
        /// Because of the inner join, a call type without an activity code returns no row and
        /// throws the same "No such call type" error as an unknown type. Only the first column of
        /// the first row is read.
        /// </summary>
        public static string GetDefaultActivityCode(string forCallType)
        {
            string activityCode = null;

            SQLString ss = new SQLString(
                  "SELECT ac.ActivityCode" + Environment.NewLine
                + "FROM   SCCallTypes     ct" + Environment.NewLine
                + "JOIN   PRActivityCodes ac ON ct.ActivityCodeID=ac.ActivityCodeID" + Environment.NewLine
                + "WHERE  ct.CallType=[@CallType]"
                );
            ss.addString("@CallType", forCallType);

            Results rs;
            if (Connection.ExecuteSQLStringWithRs(ss, out rs))
            {
                // The column is read by position 0, so ActivityCode must remain the first selected
                // column.
                activityCode = rs.FieldValueString(0);
            }
            else
            {
                throw new System.ApplicationException("No such call type: [" + forCallType + "]!");
            }

            return activityCode;
        }

        /// <summary>
        /// Returns SCCallTypes.Category for the call type, read by position 0. An unknown call type
        /// throws an ApplicationException naming the type.
        /// </summary>
        public static string GetCallTypeCategory(string forCallType)
        {
            string callTypeCategory = null;

            SQLString ss = new SQLString(
                  "SELECT ct.Category" + Environment.NewLine
                + "FROM SCCallTypes ct" + Environment.NewLine
                + "WHERE ct.CallType=[@CallType]"
                );
            ss.addString("@CallType", forCallType);

            Results rs;
            if (Connection.ExecuteSQLStringWithRs(ss, out rs))
            {
                callTypeCategory = rs.FieldValueString(0);
            }
            else
            {
                throw new System.ApplicationException("No such call type: [" + forCallType + "]!");
            }

            return callTypeCategory;
        }

        /// <summary>
        /// Returns true when SCQReportLabors has the given ReportLaborID on the call with this
        /// number, that is, when the labor belongs to that call; a labor id from another call gives
        /// false. COUNT(*) with no GROUP BY always returns one row, so the count is read without
        /// checking the execute result.
        /// </summary>
        public static bool CallLaborExists(string callNumber, int laborDetailID)
        {
            SQLString ss = new SQLString(
                  "SELECT COUNT(*) FROM SCCalls" + Environment.NewLine
                + "INNER JOIN SCQReportLabors" + Environment.NewLine
                + "ON SCCalls.CallID = SCQReportLabors.CallID" + Environment.NewLine
                + "WHERE SCCalls.CallNumber=[@CallNumber]" + Environment.NewLine
                + "AND SCQReportLabors.ReportLaborID=[@LaborDetailID]"
                );
            ss.addString("@CallNumber", callNumber);
            ss.addInt("@LaborDetailID", laborDetailID);

            Results rs;
            Connection.ExecuteSQLStringWithRs(ss, out rs);

            // Any count above zero is true, so duplicate matches still give true.
            var ret = 0 < rs.FieldValueInt(0);

            Connection.CloseResults(rs);

            return ret;
        }
        /// <summary>
        /// True when at least one SHAgents row has this AgentNumber.
        /// </summary>
        public static bool TechnicianExists(string agentNumber)
        {
            SQLString ss = new SQLString(
                  "SELECT COUNT(*) FROM SHAgents WHERE AgentNumber=[@AgentNumber]"
                );
            ss.addString("@AgentNumber", agentNumber);

            Results rs;
            Connection.ExecuteSQLStringWithRs(ss, out rs);

            var ret = 0 < rs.FieldValueInt(0);

            Connection.CloseResults(rs);

            return ret;
        }

        /// <summary>
        /// True when at least one SCContracts row has this ContractNumber.
        /// </summary>
        public static bool ContractExists(string contractNumber)
        {
            SQLString ss = new SQLString(
                  "SELECT COUNT(*) FROM SCContracts WHERE ContractNumber=[@ContractNumber]"
                );
            ss.addString("@ContractNumber", contractNumber);

            Results rs;
            Connection.ExecuteSQLStringWithRs(ss, out rs);

            var ret = 0 < rs.FieldValueInt(0);

            Connection.CloseResults(rs);

            return ret;
        }
        /// <summary>
        /// Returns true only when the equipment is listed on that contract through
        /// SCContractDetails; equipment that exists on a different contract gives false.
        /// </summary>
        public static bool ContractDetailExists(string contractNumber, string equipmentNumber)
        {
            SQLString ss = new SQLString(
                  "SELECT COUNT(*) FROM SCContractDetails scd INNER JOIN SCContracts sc ON scd.ContractID = sc.ContractID INNER JOIN SCEquipments sce ON scd.EquipmentID = sce.EquipmentID " +
                  " WHERE sc.ContractNumber=[@ContractNumber] AND sce.EquipmentNumber=[@EquipmentNumber]"
                );
            ss.addString("@ContractNumber", contractNumber);
            ss.addString("@EquipmentNumber", equipmentNumber);

            Results rs;
            Connection.ExecuteSQLStringWithRs(ss, out rs);

            var ret = 0 < rs.FieldValueInt(0);

            Connection.CloseResults(rs);

            return ret;
        }
        /// <summary>
        /// True when at least one SCCalls row has this CallNumber.
        /// </summary>
        public static bool CallExists(string callNumber)
        {
            SQLString ss = new SQLString(
                  "SELECT COUNT(*) FROM SCCalls WHERE CallNumber=[@CallNumber]"
                );
            ss.addString("@CallNumber", callNumber);

            Results rs;
            Connection.ExecuteSQLStringWithRs(ss, out rs);

            var ret = 0 < rs.FieldValueInt(0);

            Connection.CloseResults(rs);

            return ret;
        }
        /// <summary>
        /// Matches the given code against the Type column of SCCallStatusTypes.
        /// </summary>
        public static bool CallStatusExists(string callStatus)
        {
            SQLString ss = new SQLString(
                  "SELECT COUNT(*) FROM SCCallStatusTypes WHERE Type=[@CallStatus]"
                );
            ss.addString("@CallStatus", callStatus);

            Results rs;
            Connection.ExecuteSQLStringWithRs(ss, out rs);

            var ret = 0 < rs.FieldValueInt(0);

            Connection.CloseResults(rs);

            return ret;
        }
        /// <summary>
        /// Both ids must match on the same SCWorkOrderNoteDetails row, so a detail id that sits
        /// under a different note gives false.
        /// </summary>
        public static bool TicketNoteDetailExists(int noteDetailID, int noteID)
        {
            SQLString ss = new SQLString(
                  "SELECT COUNT(*) FROM SCWorkOrderNoteDetails WHERE NoteDetailID=[@NoteDetailID] AND NoteID=[@NoteID]"
                );
            ss.addInt("@NoteDetailID", noteDetailID);
            ss.addInt("@NoteID", noteID);

            Results rs;
            Connection.ExecuteSQLStringWithRs(ss, out rs);

            var ret = 0 < rs.FieldValueInt(0);

            Connection.CloseResults(rs);

            return ret;
        }
        /// <summary>
        /// True when SCCallTypes holds the call type.
        /// </summary>
        public static bool CallTypeExists(string callType)
        {
            SQLString ss = new SQLString(
                  "SELECT COUNT(*) FROM SCCallTypes WHERE CallType=[@CallType]"
                );
            ss.addString("@CallType", callType);

            Results rs;
            Connection.ExecuteSQLStringWithRs(ss, out rs);

            var ret = 0 < rs.FieldValueInt(0);

            Connection.CloseResults(rs);

            return ret;
        }
        /// <summary>
        /// True when SCPriorities holds the priority.
        /// </summary>
        public static bool PriorityExists(string priority)
        {
            SQLString ss = new SQLString(
                  "SELECT COUNT(*) FROM SCPriorities WHERE Priority=[@Priority]"
                );
            ss.addString("@Priority", priority);

            Results rs;
            Connection.ExecuteSQLStringWithRs(ss, out rs);

            var ret = 0 < rs.FieldValueInt(0);

            Connection.CloseResults(rs);

            return ret;
        }
        /// <summary>
        /// True when SHOnHoldCodes holds the hold code.
        /// </summary>
        public static bool OnHoldCodeExists(string onHoldCode)
        {
            SQLString ss = new SQLString(
                  "SELECT COUNT(*) FROM SHOnHoldCodes WHERE OnHoldCode=[@OnHoldCode]"
                );
            ss.addString("@OnHoldCode", onHoldCode);

            Results rs;
            Connection.ExecuteSQLStringWithRs(ss, out rs);

            var ret = 0 < rs.FieldValueInt(0);

            Connection.CloseResults(rs);

            return ret;
        }
        /// <summary>
        /// True when SCCancelCodes holds the cancel code.
        /// </summary>
        public static bool CancelCodeExists(string cancelCode)
        {
            SQLString ss = new SQLString(
                  "SELECT COUNT(*) FROM SCCancelCodes WHERE CancelCode=[@CancelCode]"
                );
            ss.addString("@CancelCode", cancelCode);

            Results rs;
            Connection.ExecuteSQLStringWithRs(ss, out rs);

            var ret = 0 < rs.FieldValueInt(0);

            Connection.CloseResults(rs);

            return ret;
        }
        /// <summary>
        /// Splits the comma-separated list and checks each code in turn, stopping at the first code
        /// that has no SCProblemCodes row. Codes are not trimmed, so "A, B" looks up " B" with its
        /// leading space. An empty input produces one empty code, and "A,,B" also checks an empty
        /// code. A null input throws at Split.
        /// </summary>
        public static bool ProblemCodesExist(string problemCodes)
        {
            bool problemCodesValid = true;

            // Split keeps empty entries, so each comma adds one code to check.
            string[] cs = problemCodes.Split(',');
            foreach (string problemCode in cs)
            {
                SQLString ss = new SQLString(
                      "SELECT COUNT(*) FROM SCProblemCodes WHERE ProblemCode=[@ProblemCode]"
                    );
                ss.addString("@ProblemCode", problemCode);

                Results rs;
                Connection.ExecuteSQLStringWithRs(ss, out rs);

                // The first missing code ends the loop, and the result is false.
                if (rs.FieldValueInt(0) == 0)
                {
                    problemCodesValid = false;
                    break;
                }
            }

            return problemCodesValid;
        }
        /// <summary>
        /// Runs the same loop as ProblemCodesExist, but against SCRepairCodes.RepairCode, with the
        /// same splitting rules.
        /// </summary>
        public static bool ResolutionCodesExist(string resolutionCodes)
        {
            bool solutionCodesValid = true;

            string[] cs = resolutionCodes.Split(',');
            foreach (string resolutionCode in cs)
            {
                SQLString ss = new SQLString(
                      "SELECT COUNT(*) FROM SCRepairCodes WHERE RepairCode=[@RepairCode]"
                    );
                ss.addString("@RepairCode", resolutionCode);

                Results rs;
                Connection.ExecuteSQLStringWithRs(ss, out rs);

                if (rs.FieldValueInt(0) == 0)
                {
                    solutionCodesValid = false;
                    break;
                }
            }


            return solutionCodesValid;
        }
        /// <summary>
        /// True when PRActivityCodes has the code; a zero count sets the flag to false.
        /// </summary>
        public static bool ActivityCodeExists(string activityCode)
        {
            bool activityCodeValid = true;
            SQLString ss = new SQLString(
                  "SELECT COUNT(*) FROM PRActivityCodes WHERE ActivityCode=[@ActivityCode]"
                );
            ss.addString("@ActivityCode", activityCode);

            Results rs;
            Connection.ExecuteSQLStringWithRs(ss, out rs);

            if (rs.FieldValueInt(0) == 0)
            {
                activityCodeValid = false;
            }

            return activityCodeValid;
        }
        /// <summary>
        /// True when SCEquipments has this EquipmentNumber.
        /// </summary>
        public static bool EquipmentNumberExists(string equipmentNumber)
        {
            bool equipmentNumberValid = true;
            SQLString ss = new SQLString(
                  "SELECT COUNT(*) FROM SCEquipments WHERE EquipmentNumber=[@EquipmentNumber]"
                );
            ss.addString("@EquipmentNumber", equipmentNumber);

            Results rs;
            Connection.ExecuteSQLStringWithRs(ss, out rs);

            if (rs.FieldValueInt(0) == 0)
            {
                equipmentNumberValid = false;
            }

            return equipmentNumberValid;
        }
        /// <summary>
        /// True when ICItems has this Item value.
        /// </summary>
        public static bool ItemExists(string item)
        {
            bool itemValid = true;
            SQLString ss = new SQLString(
                  "SELECT COUNT(*) FROM ICItems WHERE Item=[@Item]"
                );
            ss.addString("@Item", item);

            Results rs;
            Connection.ExecuteSQLStringWithRs(ss, out rs);

            if (rs.FieldValueInt(0) == 0)
            {
                itemValid = false;
            }

            return itemValid;
        }
        /// <summary>
        /// True when SHNoteTypes has this NoteType.
        /// </summary>
        public static bool NoteTypeExists(string noteType)
        {
            SQLString ss = new SQLString(
                  "SELECT COUNT(*) FROM SHNoteTypes WHERE NoteType=[@NoteType]"
                );
            ss.addString("@NoteType", noteType);

            Results rs;
            Connection.ExecuteSQLStringWithRs(ss, out rs);
            
            var ret = 0 < rs.FieldValueInt(0);

            Connection.CloseResults(rs);

            return ret;
        }

        /// <summary>
        /// Builds a filtered equipment search in which each non-blank argument adds an equality
        /// test. The first test is prefixed with WHERE and the rest with AND; for example, make and
        /// serial give "WHERE ma.Make = ... AND eq.SerialNumber = ...". With every argument blank,
        /// no WHERE is added and all equipment with a model and make is returned. The inner joins
        /// leave out equipment without a matching model or make row.
        /// </summary>
        public static List<ESN_ServiceCallList> GetEquipmentListForServiceCalls(string make, string model, string serialNumber, string equipmentNumber)
        {
            List<ESN_ServiceCallList> eqList = new List<ESN_ServiceCallList>();

            Results rs;
            SQLString ss = new SQLString();
            // Holds the keyword for the next clause. It becomes AND once one clause has been
            // written, and each clause carries its own trailing space.
            string where = "WHERE  ";
            ss.Append(
                  "SELECT eq.EquipmentID, eq.EquipmentNumber, mo.Model, ma.Make, eq.SerialNumber" + Environment.NewLine
                + "FROM   SCEquipments eq" + Environment.NewLine
                + "JOIN   ICModels     mo ON eq.ModelID=mo.ModelID" + Environment.NewLine
                + "JOIN   ICMakes      ma ON mo.MakeID=ma.MakeID "
            );
            if (!string.IsNullOrWhiteSpace(make))
            {
                ss.Append(where + "ma.Make = [@Make] ");
                ss.addString("@Make", make);
                where = "AND    ";
            }
            if (!string.IsNullOrWhiteSpace(model))
            {
                ss.Append(where + "mo.Model = [@Model] ");
                ss.addString("@Model", model);
                where = "AND    ";
            }
            if (!string.IsNullOrWhiteSpace(serialNumber))
            {
                ss.Append(where + "eq.SerialNumber = [@SerialNumber] ");
                ss.addString("@SerialNumber", serialNumber);
                where = "AND    ";
            }
            // equipmentNumber is the last possible clause, so the keyword does not need to be
            // switched afterward.
            if (!string.IsNullOrWhiteSpace(equipmentNumber))
            {
                ss.Append(where + "eq.EquipmentNumber = [@EquipmentNumber] ");
                ss.addString("@EquipmentNumber", equipmentNumber);
            }
            // Each filter is bound as a parameter, so only the clause text varies with the
            // arguments.
            if (Connection.ExecuteSQLStringWithRs(ss, out rs))
            {
                while (rs.HasMoreRecords())
                {
                    ESN_ServiceCallList eq = new ESN_ServiceCallList();
                    eq.Make = rs.NZFieldValueString("Make");
                    eq.Model = rs.NZFieldValueString("Model");
                    eq.SerialNumber = rs.NZFieldValueString("SerialNumber");
                    eq.EquipmentID = rs.NZFieldValueID("EquipmentID");
                    eq.EquipmentNumber = rs.NZFieldValueString("EquipmentNumber");

                    eqList.Add(eq);

                    rs.MoveNext();
                }
            }

            Connection.CloseResults(rs);

            return eqList;
        }

        /// <summary>
        /// Runs a command the caller has prepared and maps every row with
        /// PopulateESN_ServiceCallData; the procedure and its parameters are chosen by the caller.
        /// </summary>
        private static List<ESN_ServiceCallData> BuildServiceHistory(DG.DB.Command cmd)
        {
            List<ESN_ServiceCallData> scList = new List<ESN_ServiceCallData>();

            Results rs;
            if (Connection.ExecuteCommandWithRs(cmd, out rs))
            {
                while (rs.HasMoreRecords())
                {
                    scList.Add(PopulateESN_ServiceCallData(rs));
                    rs.MoveNext();
                }
            }

            Connection.CloseResults(rs);

            return scList;
        }
        /// <summary>
        /// Runs the caller's command and maps each row with PopulateESN_CustomerServiceCallsByDate.
        /// </summary>
        public static List<ESN_CustomerServiceCallsByDate> BuildCustomerServiceCallsByDate(DG.DB.Command cmd) 
        {
            List<ESN_CustomerServiceCallsByDate> customerCallsList = new List<ESN_CustomerServiceCallsByDate>();

            Results rs;
            if (Connection.ExecuteCommandWithRs(cmd, out rs))
            {
                while (rs.HasMoreRecords())
                {
                    customerCallsList.Add(PopulateESN_CustomerServiceCallsByDate(rs));
                    rs.MoveNext();
                }
            }

            Connection.CloseResults(rs);

            return customerCallsList;        
        }

        /// <summary>
        /// Every column is read through NZFieldValueString and then converted. RecordCount must be
        /// integer text, and Date and LastUpdate must be date text parseable under the current
        /// culture, or Convert throws.
        /// </summary>
        private static ESN_CustomerServiceCallsByDate PopulateESN_CustomerServiceCallsByDate(Results rs)
        {
            return new ESN_CustomerServiceCallsByDate
            {
                RecordCount = Convert.ToInt32(rs.NZFieldValueString("RecordCount")),
                WorkOrderNumber = Convert.ToString(rs.NZFieldValueString("WorkOrderNumber")),
                ServiceCallNumber = Convert.ToString(rs.NZFieldValueString("ServiceCallNumber")),
                ServiceCallStatus = Convert.ToString(rs.NZFieldValueString("StatusCode")),
                EquipmentNumber = Convert.ToString(rs.NZFieldValueString("EquipmentNumber")),
                ItemNumber = Convert.ToString(rs.NZFieldValueString("ItemNumber")),
                CustomerNumber = Convert.ToString(rs.NZFieldValueString("CustomerNumber")),
                ContactCaller = Convert.ToString(rs.NZFieldValueString("CallerContact")),
                CallDescription = Convert.ToString(rs.NZFieldValueString("Description")),
                CallCreationDate = Convert.ToDateTime(rs.NZFieldValueString("Date")),
                CallType = Convert.ToString(rs.NZFieldValueString("CallType")),
                Technician = Convert.ToString(rs.NZFieldValueString("TechnicianNumber")),
                LastUpdate = Convert.ToDateTime(rs.NZFieldValueString("LastUpdate")),
            };
        }
        

        /// <summary>
        /// Runs the caller's command and maps each row with PopulateESN_ServiceCallDataEx.
        /// </summary>
        private static List<ESN_ServiceCallDataEx> BuildServiceHistoryEx(DG.DB.Command cmd)
        {
            List<ESN_ServiceCallDataEx> scList = new List<ESN_ServiceCallDataEx>();

            Results rs;
            if (Connection.ExecuteCommandWithRs(cmd, out rs))
            {
                while (rs.HasMoreRecords())
                {
                    scList.Add(PopulateESN_ServiceCallDataEx(rs));
                    rs.MoveNext();
                }
            }

            Connection.CloseResults(rs);

            return scList;
        }

        /// <summary>
        /// Fills the base fields through PopulateESN_ServiceCallData, copies them into an
        /// ESN_ServiceCallDataEx by property name, and then fills RecordCount and the description
        /// fields from the same row. The result must therefore hold every column that both mappers
        /// read.
        /// </summary>
        private static ESN_ServiceCallDataEx PopulateESN_ServiceCallDataEx(Results rs)
        {
            var dataEx = ESN_ServiceCallDataToESN_ServiceCallDataEx(PopulateESN_ServiceCallData(rs));

            // RecordCount is parsed from text with Convert.ToInt32, so a non-numeric value throws.
            dataEx.RecordCount = Convert.ToInt32(rs.NZFieldValueString("RecordCount"));
            dataEx.PriorityDescription = Convert.ToString(rs.NZFieldValueString("PriorityDescription"));
            dataEx.BillCodeDescription = Convert.ToString(rs.NZFieldValueString("BillCodeDescription"));
            dataEx.TermDescription = Convert.ToString(rs.NZFieldValueString("TermDescription"));
            dataEx.MakeDescription = Convert.ToString(rs.NZFieldValueString("MakeDescription"));
            dataEx.ModelDescription = Convert.ToString(rs.NZFieldValueString("ModelDescription"));
            dataEx.TerritoryDescription = Convert.ToString(rs.NZFieldValueString("TerritoryDescription"));
            dataEx.DelayCode = Convert.ToString(rs.NZFieldValueString("DelayCode"));
            dataEx.DelayCodeDescription = Convert.ToString(rs.NZFieldValueString("DelayCodeDescription"));

            return dataEx;
        }

        /// <summary>
        /// Several column names differ from the property names: Phone1 becomes CustomerPhone,
        /// ReqDate becomes DueDate, EstStartDate becomes StartDate and Notes becomes
        /// TechnicianClosingNotes. In both address fields, CR, LF and CRLF are replaced by spaces.
        /// CRLF is replaced first, so it becomes one space rather than two.
        /// </summary>
        private static ESN_ServiceCallData PopulateESN_ServiceCallData(Results rs)
        {
            return new ESN_ServiceCallData
            {
                BillCode = rs.NZFieldValueString("BillCode"),
                Caller = rs.NZFieldValueString("Caller"),
                CallerContact = rs.NZFieldValueString("CallerContact"),
                CallerContactEmail = rs.NZFieldValueString("CallerEmail"),
                CallerContactName = rs.NZFieldValueString("CallerContactName"),
                CallerContactPhone = rs.NZFieldValueString("CallerPhone"),
                CallNumber = rs.NZFieldValueString("CallNumber"),
                CallType = rs.NZFieldValueString("CallType"),
                CallTypeCategory = rs.NZFieldValueString("CallTypeCategory"),
                CallTypeDescription = rs.NZFieldValueString("CallTypeDescription"),
                ContractNumber = rs.NZFieldValueString("ContractNumber"),
                CustomerName = rs.NZFieldValueString("CustomerName"),
                CustomerAddress = rs.NZFieldValueString("CustomerAddress").Replace("\r\n", " ").Replace("\n", " ").Replace("\r", " "),
                CustomerCity = rs.NZFieldValueString("CustomerCity"),
                CustomerNumber = rs.NZFieldValueString("CustomerNumber"),
                CustomerState = rs.NZFieldValueString("CustomerState"),
                CustomerZip = rs.NZFieldValueString("CustomerZip"),
                CallDate = rs.NZFieldValueDateTime("Date"),
                CancelCode = rs.NZFieldValueString("CancelCode"),
                CancelDescription = rs.NZFieldValueString("CancelDescription"),
                CloseDate = rs.NZFieldValueDateTime("CloseDate"),
                Description = rs.NZFieldValueString("Description"),
                DueDate = rs.NZFieldValueDateTime("ReqDate"),
                CustomerEmail = rs.NZFieldValueString("Email"),
                EndDate = rs.NZFieldValueDateTime("EndDate"),
                EquipmentContact = rs.NZFieldValueString("EquipmentContact"),
                EquipmentContactPhone = rs.NZFieldValueString("EquipmentPhone"),
                EquipmentNumber = rs.NZFieldValueString("EquipmentNumber"),
                HoldCode = rs.NZFieldValueString("HoldCode"),
                HoldDescription = rs.NZFieldValueString("HoldDescription"),
                IncompleteCode = rs.NZFieldValueString("IncompleteCode"),
                IncompleteDescription = rs.NZFieldValueString("IncompleteDescription"),
                InstalledAddress = rs.NZFieldValueString("InstalledAddress").Replace("\r\n", " ").Replace("\n", " ").Replace("\r", " "),
                InstalledCity = rs.NZFieldValueString("InstalledCity"),
                InstallDate = rs.NZFieldValueDateTime("InstallDate"),
                InstalledName = rs.NZFieldValueString("InstalledLocationName"),
                InstalledNumber = rs.NZFieldValueString("InstalledLocationNumber"),
                InstalledState = rs.NZFieldValueString("InstalledState"),
                InstalledZip = rs.NZFieldValueString("InstalledZip"),
                Make = rs.NZFieldValueString("Make"),
                Model = rs.NZFieldValueString("Model"),
                CustomerPhone = rs.NZFieldValueString("Phone1"),
                Priority = rs.NZFieldValueString("PriorityCode"),
                SerialNumber = rs.NZFieldValueString("SerialNumber"),
                ServiceCoverage = rs.NZFieldValueString("ServiceCoverage"),
                StartDate = rs.NZFieldValueDateTime("EstStartDate"),
                StatusCode = rs.NZFieldValueString("StatusCode"),
                StatusCodeDescription = rs.NZFieldValueString("StatusDescription"),
                TechnicianClosingNotes = rs.NZFieldValueString("Notes"),
                TechnicianName = rs.NZFieldValueString("TechnicianName"),
                TechnicianNumber = rs.NZFieldValueString("TechnicianNumber"),
                TerritoryCode = rs.NZFieldValueString("TerritoryCode"),
                WorkOrderNumber = rs.NZFieldValueString("WorkOrderNumber"),
            };
        }

        /// <summary>
        /// Paged search by make, model and serial between two dates. pageSize and pageCurrent go
        /// straight to ESN_GetServiceHistoryPaged, which decides how pages are numbered.
        /// </summary>
        public static List<ESN_ServiceCallDataEx> GetServiceHistory(string make, string model, string serialnumber, DateTime startDate, DateTime endDate, int pageSize, int pageCurrent)
        {
            DG.DB.Command cmd = new DG.DB.Command();
            cmd.SetProcedure("ESN_GetServiceHistoryPaged");
            cmd.AddDateTime("@StartDate", startDate);
            cmd.AddDateTime("@EndDate", endDate);
            cmd.AddInt("@PageSize", pageSize);
            cmd.AddInt("@PageCurrent", pageCurrent);
            cmd.AddString("@Make", make);
            cmd.AddString("@Model", model);
            cmd.AddString("@SerialNumber", serialnumber);

            return BuildServiceHistoryEx(cmd);
        }

        /// <summary>
        /// The procedure lives in the _esn schema. includeOpen and includeClosed are forwarded
        /// unchanged, and the procedure applies them.
        /// </summary>
        public static List<ESN_CustomerServiceCallsByDate> GetCustomerServiceCallsByDate(int customerID, DateTime startdate, DateTime enddate, int pageSize, int pageCurrent, Boolean includeOpen, Boolean includeClosed)
        {
            DG.DB.Command cmd = new DG.DB.Command();
            cmd.SetProcedure("_esn.ESN_GetCustomerServiceCallsByDatePaged");
            cmd.AddDateTime("@StartDate", startdate);
            cmd.AddDateTime("@EndDate", enddate);
            cmd.AddInt("@CustomerID", customerID);
            cmd.AddInt("@PageSize", pageSize);
            cmd.AddInt("@PageCurrent", pageCurrent);
            cmd.AddBool("@IncludeOpen", includeOpen);
            cmd.AddBool("@IncludeClosed", includeClosed);

            return BuildCustomerServiceCallsByDate(cmd);        
        }

        /// <summary>
        /// Service history for a single equipment id and date range, mapped without the extended
        /// fields.
        /// </summary>
        public static List<ESN_ServiceCallData> GetServiceHistory(int equipmentID, DateTime startDate, DateTime endDate)
        {
            DG.DB.Command cmd = new DG.DB.Command();
            cmd.SetProcedure("ESN_GetServiceHistory");
            cmd.AddID("@EquipmentID", equipmentID);
            cmd.AddDateTime("@StartDate", startDate);
            cmd.AddDateTime("@EndDate", endDate);

            return BuildServiceHistory(cmd);
        }

        /// <summary>
        /// Chooses one search by precedence: call number, else work-order number, else equipment
        /// number, else make, model and serial. Call-number and work-order results carry only
        /// CallID (and WorkOrderID), while equipment results carry equipment fields, so callers
        /// must check which members are set.
        /// </summary>
        public static List<ESN_ServiceCallList> GetListForServiceCallDetails(string make, string model, string serialNumber, string equipmentNumber, string callNumber, string workOrderNumber)
        {
            List<ESN_ServiceCallList> scList = new List<ESN_ServiceCallList>();

            if (!String.IsNullOrWhiteSpace(callNumber))
            {
                scList = GetListOfSCCallsByCallNumber(callNumber);
            }
            else if (!String.IsNullOrWhiteSpace(workOrderNumber))
            {
                scList = GetListOfSCCallsByWorkOrderNumber(workOrderNumber);
            }
            else if (!String.IsNullOrWhiteSpace(equipmentNumber))
            {
                scList = GetEquipmentListForServiceCalls(null, null, null, equipmentNumber);
            }
            else
            {
                scList = GetEquipmentListForServiceCalls(make, model, serialNumber, null);
                // When the combined make, model and serial search finds nothing and a serial was
                // given, the search is retried on the serial alone; for example, a wrong model
                // with a correct serial still finds the equipment.
                if (scList.Count == 0 && !String.IsNullOrEmpty(serialNumber))
                {
                    scList = GetEquipmentListForServiceCalls(null, null, serialNumber, null);
                }
            }
            return scList;
        }

        /// <summary>
        /// Loads full call details for a call, an equipment, or both, within a date range. Only
        /// positive ids are added as parameters, so 0 leaves that procedure parameter unset, while
        /// both dates are always sent. The mapping follows PopulateESN_ServiceCallData but reads
        /// the plain Address, City, State and Zip columns and extra members such as CancelRemarks,
        /// CallTypeCategoryDesc and Remarks.
        /// </summary>
        public static List<ESN_ServiceCallData> GetServiceCallDetail(int equipmentID, int callID, DateTime startDate, DateTime endDate)
        {
            List<ESN_ServiceCallData> scList = new List<ESN_ServiceCallData>();
            DG.DB.Command command = new DG.DB.Command();
            command.SetProcedure("ESN_GetServiceCallDetails");

            // If both ids are given, both are sent, and the procedure decides how they combine.
            if (callID > 0)
            {
                command.AddInt("@CallID", callID);
            }
            if (equipmentID > 0)
            {
                command.AddInt("@EquipmentID", equipmentID);
            }
            command.AddDateTime("@StartDate", startDate);
            command.AddDateTime("@EndDate", endDate);

            DG.DB.Results results;
            if (DG.DB.Connection.ExecuteCommandWithRs(command, out results))
            {
                while (results.HasMoreRecords())
                {
                    ESN_ServiceCallData data = new ESN_ServiceCallData();
                    data.BillCode = results.NZFieldValueString("BillCode");
                    data.Caller = results.NZFieldValueString("Caller");
                    data.CallerContact = results.NZFieldValueString("CallerContact");
                    data.CallerContactEmail = results.NZFieldValueString("CallerEmail");
                    data.CallerContactName = results.NZFieldValueString("CallerContactName");
                    data.CallerContactPhone = results.NZFieldValueString("CallerPhone");
                    data.CallNumber = results.NZFieldValueString("CallNumber");
                    data.CallType = results.NZFieldValueString("CallType");
                    data.CallTypeCategory = results.NZFieldValueString("CallTypeCategory");
                    data.CallTypeCategoryDesc = results.NZFieldValueString("CallTypeCategoryDesc");
                    data.CallTypeDescription = results.NZFieldValueString("CallTypeDescription");
                    data.ContractNumber = results.NZFieldValueString("ContractNumber");
                    data.CustomerName = results.NZFieldValueString("CustomerName");
                    // Line breaks are flattened to spaces as in PopulateESN_ServiceCallData, with
                    // CRLF handled first.
                    data.CustomerAddress = results.NZFieldValueString("Address").Replace("\r\n", " ").Replace("\n", " ").Replace("\r", " ");
                    data.CustomerCity = results.NZFieldValueString("City");
                    data.CustomerCountry = results.NZFieldValueString("Country");
                    data.CustomerEmail = results.NZFieldValueString("Email");
                    data.CustomerNumber = results.NZFieldValueString("CustomerNumber");
                    data.CustomerPhone = results.NZFieldValueString("Phone1");
                    data.CustomerState = results.NZFieldValueString("State");
                    data.CustomerZip = results.NZFieldValueString("Zip");
                    data.CallDate = results.NZFieldValueDateTime("Date");
                    data.CancelCode = results.NZFieldValueString("CancelCode");
                    data.CancelDescription = results.NZFieldValueString("CancelDescription");
                    data.CancelRemarks = results.NZFieldValueString("CancelRemarks");
                    data.CloseDate = results.NZFieldValueDateTime("CloseDate");
                    data.Description = results.NZFieldValueString("Description");
                    data.DueDate = results.NZFieldValueDateTime("ReqDate");
                    data.EndDate = results.NZFieldValueDateTime("EndDate");
                    data.EquipmentContact = results.NZFieldValueString("EquipmentContact");
                    data.EquipmentContactPhone = results.NZFieldValueString("EquipmentPhone");
                    data.EquipmentNumber = results.NZFieldValueString("EquipmentNumber");
                    data.IncompleteCode = results.NZFieldValueString("IncompleteCode");
                    data.IncompleteDescription = results.NZFieldValueString("IncompleteDescription");
                    data.InstallDate = results.NZFieldValueDateTime("InstallDate");
                    data.InstalledAddress = results.NZFieldValueString("InstalledAddress").Replace("\r\n", " ").Replace("\n", " ").Replace("\r", " ");
                    data.InstalledCity = results.NZFieldValueString("InstalledCity");
                    data.InstalledCountry = results.NZFieldValueString("InstalledCountry");
                    data.InstalledEmail = results.NZFieldValueString("InstalledEmail");
                    data.InstalledName = results.NZFieldValueString("InstalledLocationName");
                    data.InstalledNumber = results.NZFieldValueString("InstalledLocationNumber");
                    data.InstalledPhone = results.NZFieldValueString("InstalledPhone");
                    data.InstalledState = results.NZFieldValueString("InstalledState");
                    data.InstalledZip = results.NZFieldValueString("InstalledZip");
                    data.Make = results.NZFieldValueString("Make");
                    data.Model = results.NZFieldValueString("Model");
                    data.Priority = results.NZFieldValueString("PriorityCode");
                    data.Remarks = results.NZFieldValueString("Notes");
                    data.SerialNumber = results.NZFieldValueString("SerialNumber");
                    data.ServiceCoverage = results.NZFieldValueString("ServiceCoverage");
                    data.StartDate = results.NZFieldValueDateTime("EstStartDate");
                    data.StatusCode = results.NZFieldValueString("StatusCode");
                    data.StatusCodeDescription = results.NZFieldValueString("StatusDescription");
                    data.TechnicianName = results.NZFieldValueString("TechnicianName");
                    data.TechnicianNumber = results.NZFieldValueString("TechnicianNumber");
                    data.TerritoryCode = results.NZFieldValueString("TerritoryCode");
                    data.WorkOrderNumber = results.NZFieldValueString("WorkOrderNumber");

                    scList.Add(data);
                    results.MoveNext();
                }
            }

            DG.DB.Connection.CloseResults(results);

            return scList;
        }

        public static List<ESN_ServiceCallData> GetListOfServiceCallsByMakeModelSerial(DateTime updateSince, int equipmentID)
        {
            List<ESN_ServiceCallData> scList = new List<ESN_ServiceCallData>();
            DG.DB.Command command = new DG.DB.Command();
            command.SetProcedure("ESN_GetServiceCallUpdatesByMakeModelSerial");

            if (equipmentID > 0)
            {
                command.AddInt("@EquipmentID", equipmentID);
            }
            command.AddDateTime("@UpdateSince", updateSince);

            DG.DB.Results results;
            if (DG.DB.Connection.ExecuteCommandWithRs(command, out results))
            {
                while (results.HasMoreRecords())
                {
                    ESN_ServiceCallData data = new ESN_ServiceCallData();
                    data.CallNumber = results.FieldValueString("CallNumber");
                    data.WorkOrderNumber = results.FieldValueString("WorkOrderNumber");
                    data.CallType = results.FieldValueString("CallType");
                    data.StatusCode = results.FieldValueString("Status");
                    data.Priority = results.FieldValueString("Priority");
                    data.CancelCode = results.NZFieldValueString("CancelCode");
                    data.CancelDescription = results.FieldValueString("CancelDescription");
                    // Any nonzero Dispatched value maps to true, and zero maps to false.
                    data.Dispatched = results.FieldValueInt("Dispatched") == 0 ? false : true;
                    data.DispatchDate = results.NZFieldValueDateTime("DispatchDate");
                    data.Description = results.FieldValueString("Description");
                    data.HoldCode = results.NZFieldValueString("OnHoldCode");
                    data.RescheduledCall = results.NZFieldValueString("RescheduledCall");
                    data.CloseDate = results.NZFieldValueDateTime("CloseDate");
                    data.CallbackCall = results.NZFieldValueString("CallbackCall");
                    data.SerialNumber = results.NZFieldValueString("EquipSerialNumber");
                    data.MasterCall = results.NZFieldValueString("MasterCall");
                    data.CallDate = results.FieldValueDateTime("Date");
                    data.DueDate = results.FieldValueDateTime("ReqDate");
                    data.StartDate = results.NZFieldValueDateTime("EstStartDate");
                    data.TechnicianNumber = results.FieldValueString("Technician");
                    data.EquipmentNumber = results.NZFieldValueString("EquipmentNumber");
                    data.LastUpdate = results.FieldValueDateTime("LastUpdate");

                    scList.Add(data);
                    results.MoveNext();
                }
            }

            DG.DB.Connection.CloseResults(results);

            return scList;
        }

        /// <summary>
        /// Returns one entry per SCCalls row with this call number, carrying only CallID.
        /// </summary>
        private static List<ESN_ServiceCallList> GetListOfSCCallsByCallNumber(string callNumber)
        {
            List<ESN_ServiceCallList> scList = new List<ESN_ServiceCallList>();

            SQLString str = new SQLString();
            str.Append("SELECT sc.CallID" + Environment.NewLine
                        + "FROM   SCCalls sc" + Environment.NewLine
                        + "WHERE sc.CallNumber = [@CallNumber]");
            str.addString("@CallNumber", callNumber);

            Results rs;
            if (Connection.ExecuteSQLStringWithRs(str, out rs))
            {
                while (rs.HasMoreRecords())
                {
                    ESN_ServiceCallList sc = new ESN_ServiceCallList();
                    sc.CallID = rs.NZFieldValueID("CallID");

                    scList.Add(sc);

                    rs.MoveNext();
                }
            }

            Connection.CloseResults(rs);

            return scList;
        }

        /// <summary>
        /// Returns one entry per call on the work order, carrying WorkOrderID and CallID.
        /// </summary>
        private static List<ESN_ServiceCallList> GetListOfSCCallsByWorkOrderNumber(string workOrderNumber)
        {
            List<ESN_ServiceCallList> scList = new List<ESN_ServiceCallList>();

            SQLString str = new SQLString();
            str.Append(@"SELECT scw.WorkOrderID, sc.CallID
                        FROM   SCCalls sc
                        join SCWorkOrders scw ON scw.WorkOrderID = sc.WorkOrderID
                        where scw.WorkOrderNumber = [@WorkOrderNumber]");
            str.addString("@WorkOrderNumber", workOrderNumber);

            Results rs;
            if (Connection.ExecuteSQLStringWithRs(str, out rs))
            {
                while (rs.HasMoreRecords())
                {
                    ESN_ServiceCallList sc = new ESN_ServiceCallList();
                    sc.WorkOrderID = rs.NZFieldValueID("WorkOrderID");
                    sc.CallID = rs.NZFieldValueID("CallID");
                    scList.Add(sc);

                    rs.MoveNext();
                }
            }

            Connection.CloseResults(rs);

            return scList;
        }

        /// <summary>
        /// Resolves the call id from the call number through Utils.getIDFromNumber, loads labor
        /// rows through WS_LoadCallLabors, and maps the dispatch, arrival and departure times and
        /// the odometer readings.
        /// </summary>
        public static List<ESN_SCLabor> GetServiceCallLabor(string callNumber, string statusCode)
        {
            // The resolved id is passed on without a check, so the procedure receives whatever
            // getIDFromNumber returns for an unknown number.
            int cid = Utils.getIDFromNumber("SCCalls", "CallID", "CallNumber", callNumber);
            List<ESN_SCLabor> lsc = new List<ESN_SCLabor>();

            DG.DB.Command cmd = new DG.DB.Command();
            cmd.SetProcedure("WS_LoadCallLabors");
            cmd.AddInt("@vi_CallID", cid);

            DG.DB.Results rs;
            if (DG.DB.Connection.ExecuteCommandWithRs(cmd, out rs))
            {
                while (rs.HasMoreRecords())
                {
                    // The statusCode comparison is exact and case-sensitive. Only "I" filters
                    // rows, keeping those whose LaborType converts to 2; any other status returns
                    // every row.
                    if ("I".Equals(statusCode) && Convert.ToInt32(rs.FieldValue("LaborType")) != 2)
                    { //only send dispatch status for open calls (unbilled)
                        rs.MoveNext();
                    }
                    else
                    {
                        ESN_SCLabor scl = new ESN_SCLabor();
                        scl.ArrivalDate = rs.NZFieldValueDateTime("Arrival");
                        scl.DispatchDate = rs.NZFieldValueDateTime("Dispatch");
                        scl.DepartureDate = rs.NZFieldValueDateTime("Departure");
                        scl.OdometerStart = Convert.ToDecimal(rs.NZFieldValueDouble("OdometerStart"));
                        scl.OdometerEnd = Convert.ToDecimal(rs.NZFieldValueDouble("OdometerEnd"));

                        lsc.Add(scl);
                        rs.MoveNext();
                    }
                }
            }

            DG.DB.Connection.CloseResults(rs);

            return lsc;
        }

        /// <summary>
        /// Resolves the call id and loads its materials through ESN_LoadCallMaterials.
        /// </summary>
        public static List<ESN_SCMaterialsUsed> GetServiceCallMaterials(string callNumber)
        {
            int cid = Utils.getIDFromNumber("SCCalls", "CallID", "CallNumber", callNumber);
            List<ESN_SCMaterialsUsed> lsc = new List<ESN_SCMaterialsUsed>();

            DG.DB.Command cmd = new DG.DB.Command();
            cmd.SetProcedure("ESN_LoadCallMaterials");
            cmd.AddInt("@callID", cid);

            DG.DB.Results rs;
            if (DG.DB.Connection.ExecuteCommandWithRs(cmd, out rs))
            {
                while (rs.HasMoreRecords())
                {
                    ESN_SCMaterialsUsed scl = new ESN_SCMaterialsUsed();
                    // Cost arrives as a double and is converted to decimal with Convert.ToDecimal.
                    scl.Cost = Convert.ToDecimal(rs.NZFieldValueDouble("Cost"));
                    scl.Description = rs.NZFieldValueString("Description");
                    scl.ItemNumber = rs.NZFieldValueString("Item");
                    scl.OEMNumber = rs.NZFieldValueString("OEMNumber");
                    scl.Quantity = rs.NZFieldValueDouble("Quantity");

                    lsc.Add(scl);
                    rs.MoveNext();
                }
            }

            DG.DB.Connection.CloseResults(rs);

            return lsc;
        }

        /// <summary>
        /// Resolves the call id and forwards status unchanged to ESN_GetServiceCallRepairs, which
        /// decides how the status narrows the codes returned.
        /// </summary>
        public static List<ESN_SCResolutionCode> GetServieCallResolutionCodes(string callNumber, string status)
        {
            int cid = Utils.getIDFromNumber("SCCalls", "CallID", "CallNumber", callNumber);
            List<ESN_SCResolutionCode> lsc = new List<ESN_SCResolutionCode>();

            DG.DB.Command cmd = new DG.DB.Command();
            cmd.SetProcedure("ESN_GetServiceCallRepairs");
            cmd.AddInt("@CallID", cid);
            cmd.AddString("@Status", status);

            DG.DB.Results rs;
            if (DG.DB.Connection.ExecuteCommandWithRs(cmd, out rs))
            {
                while (rs.HasMoreRecords())
                {
                    ESN_SCResolutionCode scl = new ESN_SCResolutionCode();
                    scl.Code = rs.NZFieldValueString("RepairCode");
                    scl.Description = rs.NZFieldValueString("Description");

                    lsc.Add(scl);
                    rs.MoveNext();
                }
            }

            DG.DB.Connection.CloseResults(rs);

            return lsc;
        }


        /// <summary>
        /// Unlike the other loaders here, this one passes the call number itself to the procedure
        /// instead of resolving a CallID first.
        /// </summary>
        public static List<ESN_SCProblemCode> GetServiceCallProblemCodes(string callNumber)
        {
            List<ESN_SCProblemCode> lsc = new List<ESN_SCProblemCode>();

            DG.DB.Command cmd = new DG.DB.Command();
            cmd.SetProcedure("ESN_GetServiceCallProblems");
            cmd.AddString("@CallNumber", callNumber);

            DG.DB.Results rs;
            if (DG.DB.Connection.ExecuteCommandWithRs(cmd, out rs))
            {
                while (rs.HasMoreRecords())
                {
                    ESN_SCProblemCode scl = new ESN_SCProblemCode();
                    scl.Code = rs.NZFieldValueString("Code");
                    scl.Description = rs.NZFieldValueString("Description");

                    lsc.Add(scl);
                    rs.MoveNext();
                }
            }

            DG.DB.Connection.CloseResults(rs);

            return lsc;
        }

        /// <summary>
        /// Returns each hold code of the call with the times it was set and released.
        /// </summary>
        public static List<ESN_SCHoldCode> GetServiceCallHoldCodes(string callNumber)
        {
            int cid = Utils.getIDFromNumber("SCCalls", "CallID", "CallNumber", callNumber);
            List<ESN_SCHoldCode> lsc = new List<ESN_SCHoldCode>();

            DG.DB.Command cmd = new DG.DB.Command();
            cmd.SetProcedure("ESN_GetServiceCallHoldCodes");
            cmd.AddInt("@CallID", cid);

            DG.DB.Results rs;
            if (DG.DB.Connection.ExecuteCommandWithRs(cmd, out rs))
            {
                while (rs.HasMoreRecords())
                {
                    ESN_SCHoldCode scl = new ESN_SCHoldCode();
                    scl.Code = rs.NZFieldValueString("OnHoldCode");
                    scl.Description = rs.NZFieldValueString("OnHoldCodeDescription");
                    scl.SetTime = rs.NZFieldValueDateTime("SetTime");
                    scl.ReleaseTime = rs.NZFieldValueDateTime("ReleaseTime");

                    lsc.Add(scl);
                    rs.MoveNext();
                }
            }

            DG.DB.Connection.CloseResults(rs);

            return lsc;
        }

        /// <summary>
        /// Resolves the call id and loads its meter readings through ESN_LoadCallMeters.
        /// </summary>
        public static List<ESN_SCMeterReading> GetServiceCallMeters(string callNumber)
        {
            int cid = Utils.getIDFromNumber("SCCalls", "CallID", "CallNumber", callNumber);
            List<ESN_SCMeterReading> lsc = new List<ESN_SCMeterReading>();

            DG.DB.Command cmd = new DG.DB.Command();
            cmd.SetProcedure("ESN_LoadCallMeters");
            cmd.AddInt("@callID", cid);

            DG.DB.Results rs;
            if (DG.DB.Connection.ExecuteCommandWithRs(cmd, out rs))
            {
                while (rs.HasMoreRecords())
                {
                    ESN_SCMeterReading scl = new ESN_SCMeterReading();
                    scl.isSystemType = rs.FieldValueBool("IsSystemType");
                    // Each doubled backslash in the category and type text is collapsed to a
                    // single one, so text stored as "Color\\Mono" is returned as "Color\Mono".
                    scl.meterCategory = rs.NZFieldValueString("MeterTypeCategory").Replace("\\\\", "\\");
                    scl.meterDescription = rs.NZFieldValueString("Description");
                    scl.meterRead = Convert.ToDecimal(rs.NZFieldValueDouble("Reading"));
                    scl.meterType = rs.NZFieldValueString("MeterType").Replace("\\\\", "\\");
                    scl.meterReadDate = rs.NZFieldValueDateTime("ReadingDate");

                    lsc.Add(scl);
                    rs.MoveNext();
                }
            }

            DG.DB.Connection.CloseResults(rs);

            return lsc;
        }



        public static List<ESN_SCCallStatus> GetListOfServiceCallNumbersWithStatus(IEnumerable<string> callNumbers, IEnumerable<string> statusFilter)
        {
            List<ESN_SCCallStatus> callList = new List<ESN_SCCallStatus>();
            // An empty callNumbers sequence gives an empty string, which is still sent to the
            // procedure.
            string callNumberList = String.Join(",", callNumbers);
            // The Trim projection is deferred, so Count and each Contains call enumerate
            // statusFilter again.
            statusFilter = (statusFilter ?? new string[] { }).Select(x => x.Trim());

            DG.DB.Command cmd = new DG.DB.Command();
            cmd.SetProcedure("ESN_GetServiceCallStatusList");
            cmd.AddString("@CallNumbers", callNumberList);

            DG.DB.Results rs;
            if (DG.DB.Connection.ExecuteCommandWithRs(cmd, out rs))
            {
                while (rs.HasMoreRecords())
                {
                    ESN_SCCallStatus scl = new ESN_SCCallStatus();
                    scl.callNumber = rs.NZFieldValueString("CallNumber");
                    scl.isArrived = rs.FieldValueBool("isArrived");
                    scl.hasHold = rs.FieldValueBool("hasHold");
                    scl.hasLabor = rs.FieldValueBool("hasLabor");
                    scl.statusCode = rs.FieldValueString("StatusCode").Trim();
                    scl.statusCodeDescription = rs.FieldValueString("StatusCodeDescription");

                    callList.Add(scl);
                    rs.MoveNext();
                }
            }

            DG.DB.Connection.CloseResults(rs);

            // Filtering happens here in memory after the result set is closed; the procedure
            // itself never sees the status filter.
            if (statusFilter.Count() > 0)
            {
                var q = from it in callList
                        where statusFilter.Contains(it.statusCode, StringComparer.OrdinalIgnoreCase)
                        select it;
                return q.ToList<ESN_SCCallStatus>();
            }
            else
            {
                return callList;
            }
        }

        /// <summary>
        /// Copies each source property into the same-named property of a new ESN_ServiceCallDataEx,
        /// using TypeDescriptor metadata taken from fresh instances of each type. Properties of the
        /// extended type with no counterpart keep their defaults. Matching is by name only, so a
        /// same-named property of a different type would make SetValue throw.
        /// </summary>
        public static ESN_ServiceCallDataEx ESN_ServiceCallDataToESN_ServiceCallDataEx(ESN_ServiceCallData source)
        {
            var target = new ESN_ServiceCallDataEx();

            // The property lists come from new instances, not from source, so the members copied
            // depend only on the two types.
            var sourceProperties = System.ComponentModel.TypeDescriptor.GetProperties(new ESN_ServiceCallData());
            var targetProperties = System.ComponentModel.TypeDescriptor.GetProperties(new ESN_ServiceCallDataEx());

            // Each target property scans the whole source list for its name, which costs the
            // product of the two property counts.
            foreach (System.ComponentModel.PropertyDescriptor pd in targetProperties)
            {
                // find all properties with the same name (copies both values and nulls)
                var matches = sourceProperties.Cast<System.ComponentModel.PropertyDescriptor>().Where(_pd => pd.Name == _pd.Name);
                foreach (var matchingsourceProperty in matches)
                    pd.SetValue(target, matchingsourceProperty.GetValue(source));
            }
            return target;
        }




        /// <summary>
        /// Runs _esn.ESN_GetOpenServiceCallsByEquipment. The equipment header (number, serial,
        /// item, make, model) is read from the first row, and one detail is added for each row that
        /// has a non-empty CallNumber. If the procedure returns a row without a call number, that
        /// row still supplies the header, so equipment without open calls comes back with its
        /// header and an empty Calls list. Calls is created at the start and is never null in the
        /// returned object.
        /// </summary>
        public static ESN_OpenServiceCalls GetOpenServiceCallsByEquipment(
                int equipmentId)
        {
            var retVal = new ESN_OpenServiceCalls
            {
                Calls = new List<ESN_OpenServiceCall_Detail>()
            };

            DG.DB.Command dcmd = new DG.DB.Command();

            dcmd.SetProcedure("_esn.ESN_GetOpenServiceCallsByEquipment");
            dcmd.AddID("@vi_EquipmentID", equipmentId);
            DG.DB.Results rs;

            if (DG.DB.Connection.ExecuteCommandWithRs(dcmd, out rs))
            {
                // MoveFirst positions on the first row before the header is read. The loop then
                // starts from that same row, so the first row is also considered as a call.
                rs.MoveFirst();
                retVal.EquipmentNumber = rs.NZFieldValueString("EquipmentNumber");
                retVal.SerialNumber = rs.NZFieldValueString("SerialNumber");
                retVal.ItemNumber = rs.NZFieldValueString("ItemNumber");
                retVal.Make = rs.NZFieldValueString("Make");
                retVal.Model = rs.NZFieldValueString("Model");

                while (rs.HasMoreRecords())
                {
                    // Rows without a call number are skipped, so they can carry the equipment
                    // header without adding an empty call.
                    if (!string.IsNullOrEmpty(rs.NZFieldValueString("CallNumber")))
                    {
                        var thisCall =
                            new ESN_OpenServiceCall_Detail
                            {
                                CallNumber = rs.NZFieldValueString("CallNumber"),
                                WorkOrderNumber = rs.NZFieldValueString("WorkOrderNumber"),
                                PONumber = rs.NZFieldValueString("PONumber"),
                                StatusCodeID = rs.NZFieldValueID("StatusCodeID"),
                                StatusCode = rs.NZFieldValueString("StatusCode"),
                                StatusDescription = rs.NZFieldValueString("StatusDescription"),
                                Date = rs.NZFieldValueDateTime("Date"),
                                Description = rs.NZFieldValueString("Description"),
                                CallTypeID = rs.NZFieldValueID("CallTypeID"),
                                CallType = rs.NZFieldValueString("CallType"),
                                CallTypeDescription = rs.NZFieldValueString("CallTypeDescription"),
                                PriorityID = rs.NZFieldValueID("PriorityID"),
                                Priority = rs.NZFieldValueString("Priority"),
                                PriorityDescription = rs.NZFieldValueString("PriorityDescription"),
                                HoldCodeID = rs.NZFieldValueID("HoldCodeID"),
                                HoldCode = rs.NZFieldValueString("HoldCode"),
                                HoldDescription = rs.NZFieldValueString("HoldDescription"),
                                TechnicianID = rs.NZFieldValueID("TechnicianID"),
                                TechnicianNumber = rs.NZFieldValueString("TechnicianNumber"),
                                TechnicianName = rs.NZFieldValueString("TechnicianName"),
                                CustomerNumber = rs.NZFieldValueString("CustomerNumber"),
                                ContactID = rs.NZFieldValueID("ContactID"),
                                ContactNumber = rs.NZFieldValueString("ContactNumber"),
                                ContactName = rs.NZFieldValueString("ContactName"),
                                ContactPhone = rs.NZFieldValueString("ContactPhone"),
                                ContactFax = rs.NZFieldValueString("ContactFax"),
                                ContactEmail = rs.NZFieldValueString("ContactEmail"),
                                LocationCustomerID = rs.NZFieldValueID("LocationCustomerID"),
                                LocationCustomerNumber = rs.NZFieldValueString("LocationCustomerNumber"),
                                LocationCustomerName = rs.NZFieldValueString("LocationCustomerName"),
                                LocationAddress = rs.NZFieldValueString("LocationAddress"),
                                LocationCity = rs.NZFieldValueString("LocationCity"),
                                LocationState = rs.NZFieldValueString("LocationState"),
                                LocationZip = rs.NZFieldValueString("LocationZip"),
                                LocationCountry = rs.NZFieldValueString("LocationCountry"),
                                ContractNumber = rs.NZFieldValueString("ContractNumber"),
                                LastUpdate = rs.NZFieldValueDateTime("LastUpdate"),
                                Remarks = rs.NZFieldValueString("Remarks")
                            };

                        retVal.Calls.Add(thisCall);
                    }
                    rs.MoveNext();
                }
            }

            DG.DB.Connection.CloseResults(rs);
            return retVal;
        }
    }

}
