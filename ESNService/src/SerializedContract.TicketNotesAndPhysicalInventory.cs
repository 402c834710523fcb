/*
 * Provides service operations that delete database file links, read company Sage settings and
 * registry values, create ticket notes and link them to calls, and read or record physical
 * inventory counts. Each operation follows the same path. It resolves the database instance,
 * builds an AuthInfo and passes it to DBUtils.ValidateRights, and runs early validation that
 * returns a single FAILURE status. It then executes a stored procedure or SQL text through Command
 * and Connection. Each result container gets one status object carrying Status and
 * StatusDescription, and database errors are mostly caught and copied into that status rather than
 * thrown. The two physical inventory read operations instead close the connection and rethrow any
 * exception that escapes their inner handler.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Configuration;
using QuaroVik;
using SolmeNo;
using SolmeNo.Resources;

using DG.DB;

namespace PriviLix.GARBERO.ESNService {
	public partial class SerializedContract : ISerializedContract {
        #region Extended Property Files

        #region GuinSystemAPIDHD
      
        #region ECIDHDDBFileDelete
        public ECIDHDDBFileDelete ECIDHDDBFileDelete(
              string pgmid,
              string userid,
              string password,
              string dataBaseInstance,
              Int32 DBFileHeaderID,
              Int32 DBFileID,
              Int32 DBFileLinkID,
              List<KeyValuePair<string, string>> additionalParameters) {
            
            // A blank or whitespace-only instance falls back to the DefaultDataBaseInstance app
            // setting. The resolved value becomes the CompanyID of the AuthInfo below, so the
            // rights check runs against that instance.
            string sDataBaseInstance = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
            // oResult is the list handed back to the caller, and oStatus is the single entry added
            // to it on whichever exit path is taken, success or failure.
            ECIDHDDBFileDelete oResult = new ECIDHDDBFileDelete();
            privilixDHDDBFileDelete oStatus = new privilixDHDDBFileDelete();

            try {
                // The Version string is a fixed literal that every operation in this class sends.
                // The user and password go in as received.
                AuthInfo oAuth = new AuthInfo {
                    User = userid,
                    CompanyID = sDataBaseInstance,
                    Password = password,
                    Version = "8.5.0"
                };

                // Checks the caller's rights for this operation name with the literal value 1, as
                // the other write operations here do, while read operations pass
                // RightsCode.ViewRights. If it throws, the outer catch logs the message and
                // reports FAILURE.
                DBUtils.ValidateRights(oAuth, "ECIDHDDBFileDelete", 1, true);

                #region Initial Validation
                //DBFileHeaderID
                if ((DBFileHeaderID < 1) ||
                    (DBFileID < 1) ||
                    (DBFileLinkID < 1)) {
                    // All three IDs must be 1 or more. For example, a DBFileLinkID of 0 fails with
                    // the generic missing-parameter message, which does not say which ID was
                    // wrong.
                    oStatus.Status = ResStrings.FAILURE;
                    oStatus.StatusDescription = ResErrors.AT_LEAST_ONE_MISSING_PARAMETER;
                    oResult.Add(oStatus);
                    return oResult;
                }
                #endregion

                #region Do the Work
                Command oCmd = new Command();
                // DBFile_Delete receives the three IDs. The header and file IDs are InputOutput,
                // so whatever the procedure leaves in them is read back after execution.
                oCmd.SetProcedure("[DBFile_Delete]");

                oCmd.AddInt("@DBFileHeaderID", DBFileHeaderID, Command.ParameterDirection.InputOutput);
                oCmd.AddInt("@DBFileID", DBFileID, Command.ParameterDirection.InputOutput);
                // The link ID is input only and is not copied into the status.
                oCmd.AddInt("@DBFileLinkID", DBFileLinkID);

                try {
                    // A failing command is caught by the inner handler, so its message becomes the
                    // StatusDescription and never reaches the outer catch or its log call.
                    Connection.ExecuteCommand(oCmd);
                    // ParameterID reads the post-execution values of the two InputOutput
                    // parameters, so the status reports what the procedure returned rather than
                    // simply echoing the arguments.
                    oStatus.DBFileHeaderID = oCmd.ParameterID("@DBFileHeaderID");
                    oStatus.DBFileID = oCmd.ParameterID("@DBFileID");
                    oStatus.Status = ResStrings.SUCCESS;
                    oStatus.StatusDescription = string.Empty;
                }
                catch (Exception exCmd) {
                    oStatus.Status = ResStrings.FAILURE;
                    oStatus.StatusDescription = exCmd.Message;
                }

                #endregion

                oResult.Add(oStatus);
            }
            catch (Exception ex) {
                // Only exceptions thrown outside the inner command block reach this point, for
                // example from ValidateRights. The status is added here because the Add at the end
                // of the try was skipped.
                _oLog.Debug(ex.Message);
                oStatus.Status = ResStrings.FAILURE;
                oStatus.StatusDescription = ex.Message;
                oResult.Add(oStatus);
            }
            finally { DBUtils.CloseConnection(); }

            return oResult;
        }
        #endregion

        #region TALVIVEXGetSageSettings
        public TALVIVEXGetSageSettings TALVIVEXGetSageSettings(
            string pgmid,
            string userid,
            string password,
            string dataBaseInstance,
            string companyID,
            List<KeyValuePair<string, string>> additionalParameters) {
            string sDataBaseInstance = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
            TALVIVEXGetSageSettings oResult = new TALVIVEXGetSageSettings();
            talviVexGetSageSettings oStatus = new talviVexGetSageSettings();
            // arr collects one name/value pair per returned row and is attached to the status only
            // when the query yields a recordset.
            TALVIVEXGetSageSettingArray arr = new TALVIVEXGetSageSettingArray();

            try {
                AuthInfo oAuth = new AuthInfo {
                    User = userid,
                    CompanyID = sDataBaseInstance,
                    Password = password,
                    Version = "8.5.0"
                };

                // This is a read-only operation, so it asks for ViewRights instead of the literal
                // 1 used by the write operations.
                DBUtils.ValidateRights(oAuth, "TALVIVEXGetSageSettings", (int)DBUtils.RightsCode.ViewRights, true);

                #region Initial Validation
	            //CompanyID
                if (string.IsNullOrWhiteSpace(companyID)) {
					oStatus.Status = ResStrings.FAILURE;
					oStatus.StatusDescription = ResErrors.COMPANY_ID_REQUIRED;
					oResult.Add(oStatus);
					return oResult;
				}
                // CompanyExists runs only after the blank check has passed, so a null or
                // whitespace companyID never reaches it or the query below.
                if (!DBUtils.CompanyExists(companyID)) {
					oStatus.Status = ResStrings.FAILURE;
					oStatus.StatusDescription = ResErrors.COMPANY_NOT_FOUND;
					oResult.Add(oStatus);
					return oResult;
                }
	            #endregion

                #region Do the Work

                Results oResults;
                // Builds the LIKE filter by string concatenation, after doubling any single quote
                // in companyID. For example, the companyID A'B produces the pattern A''B_Sage%
                // inside the SQL text.
                SQLString strSql = new SQLString("SELECT Name,Value FROM CoSystem..CoCompanyRegValues WHERE [Name] LIKE '" + companyID.Replace("'", "''") + "_Sage%'");

                // When a recordset comes back, every row is copied into arr. When none does, the
                // operation still reports SUCCESS, with NO_DATA_RETURNED as the description and
                // Settings left unassigned.
                if (Connection.ExecuteSQLStringWithRs(strSql, out oResults)) {
                  // Each pass reads the current row's Name and Value, then calls MoveNext before
                  // HasMoreRecords is checked again.
                  while (oResults.HasMoreRecords()) {
                      talviVexGetSageSetting val = new talviVexGetSageSetting();
                      val.Name = oResults.FieldValueString("Name");
                      val.Value = oResults.FieldValueString("Value");
                      arr.Add(val);
                      oResults.MoveNext();
                  }
                  oStatus.Settings = arr;
                  oStatus.Status = ResStrings.SUCCESS;
                  oStatus.StatusDescription = string.Empty;
              } else {
                  oStatus.Status = ResStrings.SUCCESS;
                  oStatus.StatusDescription = ResErrors.NO_DATA_RETURNED;
              }

                #endregion

              // Reached on both the recordset and no-recordset branches, so the status is added
              // exactly once on the normal path.
              oResult.Add(oStatus);
          }
            catch (Exception ex) {
              _oLog.Debug(ex.Message);
              oStatus.Status = ResStrings.FAILURE;
              oStatus.StatusDescription = ex.Message;
              oResult.Add(oStatus);
            }
            finally { DBUtils.CloseConnection(); }

          return oResult;
        }
        #endregion

        #region TALVIVEXLinkNoteToTicket
        public TALVIVEXLinkNoteToTicket TALVIVEXLinkNoteToTicket(
            string pgmid,
            string userid,
            string password,
            string dataBaseInstance,
            string callNumber,
            Int32 noteDetailID,
            Int32 noteID,
        List<KeyValuePair<string, string>> additionalParameters) {
            string sDataBaseInstance = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
            TALVIVEXLinkNoteToTicket oResult = new TALVIVEXLinkNoteToTicket();
            talviVexLinkNoteToTicket oStatus = new talviVexLinkNoteToTicket();

            try {
                AuthInfo oAuth = new AuthInfo {
                    User = userid,
                    CompanyID = sDataBaseInstance,
                    Password = password,
                    Version = "8.5.0"
                };

                // A write operation, so it passes the literal rights value 1 like the other
                // inserting and deleting operations.
                DBUtils.ValidateRights(oAuth, "TALVIVEXLinkNoteToTicket", 1, true);

                #region Initial Validation

            //CallNumber
            //NoteDetailID
            //NoteID
            if (string.IsNullOrWhiteSpace(callNumber) || (noteID < 1) || (noteDetailID < 1)) {
              // A blank callNumber, a noteID below 1 or a noteDetailID below 1 all fail with the
              // same generic message. The existence checks below run only after all three pass.
              oStatus.Status = ResStrings.FAILURE;
              oStatus.StatusDescription = ResErrors.AT_LEAST_ONE_MISSING_PARAMETER;
              oResult.Add(oStatus);
              return oResult;
            }

            // The call is checked before the note pair, so an unknown call number is the error
            // reported even when the note IDs are also wrong.
            if (!ServiceUtils.CallExists(callNumber)) {
              oStatus.Status = ResStrings.FAILURE;
              oStatus.StatusDescription = ResErrors.CALL_NUMBER_NOT_FOUND;
              oResult.Add(oStatus);
              return oResult;
            }

            // The detail ID and note ID are checked together as a pair, in that argument order,
            // before any link is written.
            if (!ServiceUtils.TicketNoteDetailExists(noteDetailID, noteID)) {
              oStatus.Status = ResStrings.FAILURE;
              oStatus.StatusDescription = ResErrors.NOTE_DETAIL_NOT_FOUND;
              oResult.Add(oStatus);
              return oResult;
             }
                #endregion

                #region Do the Work
                Command oCmd = new Command();
                // DHD_LinkNoteToTicket links the note to the call. NoteID is InputOutput and is
                // read back after execution, while CallNumber and NoteDetailID are input only.
                oCmd.SetProcedure("[DHD_LinkNoteToTicket]");

                oCmd.AddString("@CallNumber", callNumber);
                oCmd.AddInt("@NoteDetailID", noteDetailID);
                oCmd.AddInt("@NoteID", noteID, Command.ParameterDirection.InputOutput);

                try {
                  Connection.ExecuteCommand(oCmd);
                  // NoteID comes from the procedure's output parameter, whereas NoteDetailID is
                  // copied from the argument because its parameter has no output direction.
                  oStatus.NoteID = oCmd.ParameterInt("@NoteID");
                  oStatus.NoteDetailID = noteDetailID;
                  oStatus.Status = ResStrings.SUCCESS;
                  oStatus.StatusDescription = string.Empty;
                }
                catch (Exception exCmd) {
                  oStatus.Status = ResStrings.FAILURE;
                  oStatus.StatusDescription = exCmd.Message;
                }

                #endregion

                oResult.Add(oStatus);
            }
            catch (Exception ex) {
                // Logs only exceptions from outside the inner command try, such as from rights
                // validation or the existence lookups.
                _oLog.Debug(ex.Message);
                oStatus.Status = ResStrings.FAILURE;
                oStatus.StatusDescription = ex.Message;
                oResult.Add(oStatus);
            }
            finally { DBUtils.CloseConnection(); }

            return oResult;
        }
        #endregion

        #region TALVIVEXInsertTicketNote
        public TALVIVEXInsertTicketNote TALVIVEXInsertTicketNote(
            string pgmid,
            string userid,
            string password,
            string dataBaseInstance,
            string note,
        List<KeyValuePair<string, string>> additionalParameters) {
            string sDataBaseInstance = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
            TALVIVEXInsertTicketNote oResult = new TALVIVEXInsertTicketNote();
            talviVexInsertTicketNote oStatus = new talviVexInsertTicketNote();

            try {
                AuthInfo oAuth = new AuthInfo {
                    User = userid,
                    CompanyID = sDataBaseInstance,
                    Password = password,
                    Version = "8.5.0"
                };

                DBUtils.ValidateRights(oAuth, "TALVIVEXInsertTicketNote", 1, true);

                #region Initial Validation

                // Only the note text is validated here. The caller's userid goes to the procedure
                // without a separate check of its own.
                if (string.IsNullOrWhiteSpace(note)) { //Note
                    oStatus.Status = ResStrings.FAILURE;
                    oStatus.StatusDescription = ResErrors.NOTE_IS_MISSING;
                    oResult.Add(oStatus);
                    return oResult;
                }

                #endregion

                #region Do the Work
                Command oCmd = new Command();
                oCmd.SetProcedure("[DHD_InsertTicketNote]");

                oCmd.AddString("@UserID", userid); //for inserting the Contact value
                oCmd.AddString("@Note", note);

                Results oResults;

                try {
                    // DHD_InsertTicketNote returns the created note as a recordset. Its columns
                    // are read from the current row without a HasMoreRecords loop, so the first
                    // row supplies every field of the status.
                    if (Connection.ExecuteCommandWithRs(oCmd, out oResults)) {
                        oStatus.NoteID = oResults.FieldValueID("NoteID");
                        oStatus.NoteDetailID = oResults.FieldValueID("NoteDetailID");
                        oStatus.Note = oResults.FieldValueString("Note");
                        // DetailCreateDate and NoteRead come from the database row, not from the
                        // request, so they show what was actually stored.
                        oStatus.DetailCreateDate = oResults.FieldValueDateTime("DetailCreateDate");
                        oStatus.NoteRead = oResults.FieldValueBool("NoteRead");
                        oStatus.Contact = oResults.FieldValueString("Contact");
                        oStatus.Status = ResStrings.SUCCESS;
                        oStatus.StatusDescription = string.Empty;
                    }
                    else {
                        // Unlike the read operations, getting no recordset back here is a FAILURE,
                        // because there is no created note to report.
                        oStatus.Status = ResStrings.FAILURE;
                        oStatus.StatusDescription = ResErrors.NO_DATA_RETURNED;
                    }                    
                  
                }
                catch (Exception exCmd) {
                    oStatus.Status = ResStrings.FAILURE;
                    oStatus.StatusDescription = exCmd.Message;
                }

                #endregion

                oResult.Add(oStatus);
            }
            catch (Exception ex) {
                _oLog.Debug(ex.Message);
                oStatus.Status = ResStrings.FAILURE;
                oStatus.StatusDescription = ex.Message;
                oResult.Add(oStatus);
            }
            finally { DBUtils.CloseConnection(); }

            return oResult;
        }
        #endregion

        #region TALVIVEXCoGetRegValue
        public TALVIVEXCoGetRegValue TALVIVEXCoGetRegValue(
            string pgmid,
            string userid,
            string password,
            string dataBaseInstance,
            Int32 parentID,
            string subKey,
            string name,
            List<KeyValuePair<string, string>> additionalParameters) {
            string sDataBaseInstance = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
            TALVIVEXCoGetRegValue oResult = new TALVIVEXCoGetRegValue();
            talviVexCoGetRegValue oStatus = new talviVexCoGetRegValue();

            try {
                AuthInfo oAuth = new AuthInfo {
                    User = userid,
                    CompanyID = sDataBaseInstance,
                    Password = password,
                    Version = "8.5.0"
                };

                DBUtils.ValidateRights(oAuth, "TALVIVEXCoGetRegValue", (int)DBUtils.RightsCode.ViewRights, true);

                #region Do the Work
                Command oCmd = new Command();
                string sReturnValue = "** NSK **"; //if this is what is returned it means the value wasn't found in the stored procedure
                string sValue = null;

                oCmd.SetProcedure("Co_GetRegValue");
                // parentID, subKey and name are not validated. Whatever values are passed go
                // straight to Co_GetRegValue.
                oCmd.AddInt("@vi_ParentID", parentID);
                oCmd.AddString("@vs_SubKey", subKey);
                oCmd.AddString("@vs_Name", name);
                // The type and value come back through output parameters sized at 255 characters,
                // both starting as empty strings.
                oCmd.AddString("@rs_Type", "", 255, Command.ParameterDirection.Output);
                oCmd.AddString("@rs_Value", "", 255, Command.ParameterDirection.Output);
                // The sentinel literal is passed as the procedure's default, so @rs_Value comes
                // back equal to it when no value exists. The comparison below depends on both
                // places using the same sReturnValue variable.
                oCmd.AddString("@vs_Default", sReturnValue);

                try {
                    Connection.ExecuteCommand(oCmd);
                    sValue = oCmd.ParameterString("@rs_Value");

                    // Only an exact match with the sentinel means not found. Any other returned
                    // string counts as found and is reported together with its type.
                    if (sReturnValue == sValue) {
                        oStatus.Status = ResStrings.FAILURE;
                        oStatus.StatusDescription = ResErrors.CO_REG_VALUE_NOT_FOUND;
                    }
                    else {
                        oStatus.Type = oCmd.ParameterString("@rs_Type");
                        oStatus.Value = sValue;
                        oStatus.Status = ResStrings.SUCCESS;
                        oStatus.StatusDescription = string.Empty;
                    }

                    // The status is added inside the inner try and again in its catch, so each
                    // branch adds it exactly once before leaving.
                    oResult.Add(oStatus);
                }
                catch (Exception exCmd) {
                    oStatus.Status = ResStrings.FAILURE;
                    // String.Replace swaps every occurrence of the token MESSAGE in the
                    // CO_REG_VALUE_ERROR resource text for the exception's message.
                    oStatus.StatusDescription = ResErrors.CO_REG_VALUE_ERROR.Replace("MESSAGE", exCmd.Message);
                    oResult.Add(oStatus);
                }

                #endregion
            }
            catch (Exception ex) {
                _oLog.Debug(ex.Message);
                oStatus.Status = ResStrings.FAILURE;
                oStatus.StatusDescription = ex.Message;
                oResult.Add(oStatus);
            }
            finally { DBUtils.CloseConnection(); }

            return oResult;
        }
        #endregion

      #region TALVIVEXGetPhysicalInventoryCountList
      public GetPhysicalInventoryCountList GetPhysicalInventoryCountList(
              string pgmid,
              string userid,
              string password,
              string dataBaseInstance,
              List<KeyValuePair<string, string>> additionalParameters) {

        string sDataBaseInstance = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
        GetPhysicalInventoryCountList oResult = new GetPhysicalInventoryCountList();
        getPhysicalInventoryCountList oStatus = new getPhysicalInventoryCountList();

        try {
          AuthInfo oAuth = new AuthInfo {
            User = userid,
            CompanyID = sDataBaseInstance,
            Password = password,
            Version = "8.5.0"
          };

          // A read-only listing, so it asks for ViewRights. It takes no filter and performs no
          // validation step.
          DBUtils.ValidateRights(oAuth, "GetPhysicalInventoryCountList", (int)DBUtils.RightsCode.ViewRights, true);

          #region Do the Work
          Command oCmd = new Command();
          // ESN_GetPhysicalInventoryCountList is called without parameters, and each row it
          // returns becomes one physicalInventoryCount entry.
          oCmd.SetProcedure("[ESN_GetPhysicalInventoryCountList]");

          Results oResults;

          try {
            if (Connection.ExecuteCommandWithRs(oCmd, out oResults)) {
              PhysicalInventoryCountArray arr = new PhysicalInventoryCountArray();

              while (oResults.HasMoreRecords()) {
                physicalInventoryCount physicalInventory = new physicalInventoryCount();

                physicalInventory.PhysicalInventoryNumber = oResults.FieldValueString("PhysicalInventoryNumber");
                // PhysicalInventoryNumber and EnteredDate use the plain readers, while the other
                // text columns are read through NZFieldValueString.
                physicalInventory.Description = oResults.NZFieldValueString("Description");
                physicalInventory.Warehouse = oResults.NZFieldValueString("Warehouse");
                physicalInventory.PhysicalInventoryStatus = oResults.NZFieldValueString("PhysicalInventoryStatus");
                physicalInventory.AdjustmentCode = oResults.NZFieldValueString("AdjustmentCode");
                physicalInventory.EnteredBy = oResults.NZFieldValueString("EnteredBy");
                physicalInventory.EnteredDate = oResults.FieldValueDateTime("EnteredDate");

                arr.Add(physicalInventory);
                oResults.MoveNext();
              }
              // The recordset is closed once the loop has consumed every row, before the array is
              // attached to the status.
              Connection.CloseResults(oResults);
              oStatus.PhysicalInventoryCountArray = arr;
              // StatusDescription is not assigned on this success path, so it keeps whatever value
              // the new status object starts with.
              oStatus.Status = ResStrings.SUCCESS;
            }
            else {
              // Getting no recordset back is still SUCCESS, marked only by the NO_DATA_RETURNED
              // description.
              oStatus.Status = ResStrings.SUCCESS;
              oStatus.StatusDescription = ResErrors.NO_DATA_RETURNED;
            }

          }
          catch (Exception exCmd) {
            oStatus.Status = ResStrings.FAILURE;
            oStatus.StatusDescription = exCmd.Message;
          }

          #endregion

          // This method has no finally block, so the connection is closed explicitly on the normal
          // path and again in each catch before rethrowing.
          DBUtils.CloseConnection();

          oResult.Add(oStatus);
        }
        catch (InvalidOperationException exIO) {
          // InvalidOperationException and every other exception are handled the same way: the
          // message is logged, the connection is closed, and the exception is rethrown with no
          // status added to oResult.
          _oLog.Debug(exIO.Message);
          DBUtils.CloseConnection();
          // throw; rethrows the caught exception with its original stack trace, so the caller
          // receives an exception rather than a FAILURE result.
          throw;
        }
        catch (Exception ex) {
          _oLog.Debug(ex.Message);
          DBUtils.CloseConnection();
          throw;
        }

        return oResult;
      }
      #endregion

      #region TALVIVEXGetPhysicalInventoryCounts
      public GetPhysicalInventoryCounts GetPhysicalInventoryCounts(
              string pgmid,
              string userid,
              string password,
              string dataBaseInstance,
              string PhysicalInventoryNumber,
              List<KeyValuePair<string, string>> additionalParameters) {

        string sDataBaseInstance = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
        GetPhysicalInventoryCounts oResult = new GetPhysicalInventoryCounts();
        getPhysicalInventoryList oStatus = new getPhysicalInventoryList();
        

        try {
          AuthInfo oAuth = new AuthInfo {
            User = userid,
            CompanyID = sDataBaseInstance,
            Password = password,
            Version = "8.5.0"
          };

          // A read-only query, so it asks for ViewRights after resolving the instance in the same
          // way as the other operations.
          DBUtils.ValidateRights(oAuth, "GetPhysicalInventoryCounts", (int)DBUtils.RightsCode.ViewRights, true);

          #region Initial Validation

          // A blank inventory number is rejected before PhysicalInventoryNumberExists is called,
          // so the lookup only ever receives a non-blank value.
          if (string.IsNullOrWhiteSpace(PhysicalInventoryNumber)) {
            oStatus.Status = ResStrings.FAILURE;
            oStatus.StatusDescription = ResErrors.PHYSICAL_INVENTORY_NUMBER_IS_REQUIRED;
            oResult.Add(oStatus);
            return oResult;
          }
          
          if (!ItemUtils.PhysicalInventoryNumberExists(PhysicalInventoryNumber)) {
            oStatus.Status = ResStrings.FAILURE;
            oStatus.StatusDescription = ResErrors.PHYSICAL_INVENTORY_NUMBER_NOT_FOUND;
            oResult.Add(oStatus);
            return oResult;
          }
          
          #endregion

          #region Do the Work
          Command oCmd = new Command();
          oCmd.SetProcedure("[ESN_GetPhysicalInventoryCounts]");
          // The only parameter is the inventory number, which filters the returned entries to that
          // single count.
          oCmd.AddString("@vs_PhysicalInventoryNumber", PhysicalInventoryNumber);

          Results oResults;

          try {
            if (Connection.ExecuteCommandWithRs(oCmd, out oResults)) {
              PhysicalInventoryArray arr = new PhysicalInventoryArray();

              while (oResults.HasMoreRecords()) {
                physicalInventoryEntry physicalInventoryEntry = new physicalInventoryEntry();

                physicalInventoryEntry.PhysicalInventoryNumber = oResults.FieldValueString("PhysicalInventoryNumber");
                physicalInventoryEntry.ItemNumber = oResults.FieldValueString("ItemNumber");
                physicalInventoryEntry.ItemDescription = oResults.FieldValueString("ItemDescription");
                // The database column Serialized is exposed on the entry as IsSerialized.
                physicalInventoryEntry.IsSerialized = oResults.FieldValueBool("Serialized");
                physicalInventoryEntry.SerialNumber = oResults.NZFieldValueString("SerialNumber");
                physicalInventoryEntry.Warehouse = oResults.NZFieldValueString("Warehouse");
                physicalInventoryEntry.WarehouseDescription = oResults.NZFieldValueString("WarehouseDescription");
                physicalInventoryEntry.Bin = oResults.NZFieldValueString("Bin");
                physicalInventoryEntry.BinDescription = oResults.NZFieldValueString("BinDescription");
                // QuantityOnHand is read as a double and cast to decimal. For example, a stored
                // 12.5 becomes 12.5M.
                physicalInventoryEntry.QuantityOnHand = (decimal)oResults.FieldValueDouble("QuantityOnHand");
                // QuantityCounted is converted to text only when the column is not NULL. A NULL
                // leaves the property unset, keeping it distinct from a count of 0, which becomes
                // "0".
                if (!oResults.FieldValueIsNull("QuantityCounted"))
                {
                  physicalInventoryEntry.QuantityCounted = oResults.FieldValueDouble("QuantityCounted").ToString();
                }
                physicalInventoryEntry.InventoriedBy = oResults.NZFieldValueString("InventoriedBy");
                physicalInventoryEntry.Posted = oResults.NZFieldValueString("Posted");

                arr.Add(physicalInventoryEntry);
                oResults.MoveNext();
              }
              Connection.CloseResults(oResults);
              oStatus.PhysicalInventoryArray = arr;
              oStatus.Status = ResStrings.SUCCESS;
            }
            else {
              oStatus.Status = ResStrings.SUCCESS;
              oStatus.StatusDescription = ResErrors.NO_DATA_RETURNED;
            }

          }
          catch (Exception exCmd) {
            oStatus.Status = ResStrings.FAILURE;
            oStatus.StatusDescription = exCmd.Message;
          }

          #endregion

          // Closes the connection on the normal path, because this method, like the count list,
          // has no finally block.
          DBUtils.CloseConnection();

          oResult.Add(oStatus);
        }
        catch (InvalidOperationException exIO) {
          // Handled the same way as the general catch below: log, close the connection, then
          // rethrow to the caller.
          _oLog.Debug(exIO.Message);
          DBUtils.CloseConnection();
          throw;
        }
        catch (Exception ex) {
          _oLog.Debug(ex.Message);
          DBUtils.CloseConnection();
          throw;
        }

        return oResult;
      }
      #endregion TALVIVEXGetPhysicalInventoryCounts

      #region TALVIVEXInsertPhysicalInventoryCount
      public InsertPhysicalInventoryCount InsertPhysicalInventoryCount(
              string pgmid,
              string userid,
              string password,
              string dataBaseInstance,
              string PhysicalInventoryNumber,
              string ItemNumber,
              string Warehouse,
              string Bin,
              decimal QuantityCounted,
              string InventoriedBy,
              ESN_SerialNumber[] SerialNumbers,
              List<KeyValuePair<string, string>> additionalParameters) {
        string sDataBaseInstance = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
        InsertPhysicalInventoryCount oResult = new InsertPhysicalInventoryCount();
        insertPhysicalInventoryCount oStatus = new insertPhysicalInventoryCount();
        // warehouseID and binID are resolved during validation and reused by both insert paths
        // below.
        Int32 warehouseID, binID;

        try {
          AuthInfo oAuth = new AuthInfo {
            User = userid,
            CompanyID = sDataBaseInstance,
            Password = password,
            Version = "8.5.0"
          };

          // A write operation, so it asks for the literal rights value 1 before any lookup runs.
          DBUtils.ValidateRights(oAuth, "InsertPhysicalInventoryCount", 1, true);

          #region Initial Validation
          //PhysicalInventoryNumber
          if (string.IsNullOrWhiteSpace(PhysicalInventoryNumber)) {
            oStatus.Status = ResStrings.FAILURE;
            oStatus.StatusDescription = ResErrors.PHYSICAL_INVENTORY_NUMBER_IS_REQUIRED;
            oResult.Add(oStatus);
            return oResult;
          }

          // Validation runs in a fixed order: inventory number, item, warehouse, bin, quantity,
          // counter, then serial numbers. It stops at the first failure, so a single error is
          // reported per call.
          if (!ItemUtils.PhysicalInventoryNumberExists(PhysicalInventoryNumber)) {
            oStatus.Status = ResStrings.FAILURE;
            oStatus.StatusDescription = ResErrors.PHYSICAL_INVENTORY_NUMBER_NOT_FOUND;
            oResult.Add(oStatus);
            return oResult;
          }
          
          //ItemNumber
          if (string.IsNullOrWhiteSpace(ItemNumber)) {
            oStatus.Status = ResStrings.FAILURE;
            oStatus.StatusDescription = ResErrors.ITEM_NUMBER_IS_REQUIRED;
            oResult.Add(oStatus);
            return oResult;
          }
          // GetItem supplies the ItemID and the Serialized flag that choose the insert path below.
          // A null result is reported as an item missing from the ERP.
          ESN_Item item = ItemUtils.GetItem(ItemNumber);

          if (item == null) {
            oStatus.Status = ResStrings.FAILURE;
            oStatus.StatusDescription = ResErrors.ITEM_NUMBER_DOES_NOT_EXIST_IN_ERP;
            oResult.Add(oStatus);
            return oResult;
          }
          
          //Warehouse
          if (string.IsNullOrWhiteSpace(Warehouse)) {
            oStatus.Status = ResStrings.FAILURE;
            oStatus.StatusDescription = ResErrors.WAREHOUSE_IS_REQUIRED;
            oResult.Add(oStatus);
            return oResult;
          }
          
          // Any warehouse ID of 0 or below is treated as not found.
          warehouseID = ItemUtils.GetWarehouseID(Warehouse);

          if (warehouseID <= 0) {
            oStatus.Status = ResStrings.FAILURE;
            oStatus.StatusDescription = ResErrors.WAREHOUSE_NOT_FOUND;
            oResult.Add(oStatus);
            return oResult;
          }
          
          //Bin
          if (string.IsNullOrWhiteSpace(Bin)) {
            oStatus.Status = ResStrings.FAILURE;
            oStatus.StatusDescription = ResErrors.BIN_IS_REQUIRED;
            oResult.Add(oStatus);
            return oResult;
          }
          
          // The bin is looked up within the already resolved warehouse, which is why the warehouse
          // must pass before the bin can be checked.
          binID = ItemUtils.GetBinID(Bin,warehouseID);
          
          if (binID <= 0) {
            oStatus.Status = ResStrings.FAILURE;
            oStatus.StatusDescription = ResErrors.BIN_NOT_FOUND;
            oResult.Add(oStatus);
            return oResult;
          }
          
          //QuantityCounted
          if (QuantityCounted < 0.1M) {
            // Counts below 0.1 are rejected. For example, 0 and 0.05 fail, while 0.1 and 1 pass.
            oStatus.Status = ResStrings.FAILURE;
            oStatus.StatusDescription = ResErrors.QUANTITY_COUNTED_INVALID;
            oResult.Add(oStatus);
            return oResult;
          }
          
          //InventoriedBy
          if (string.IsNullOrWhiteSpace(InventoriedBy)) {
            oStatus.Status = ResStrings.FAILURE;
            oStatus.StatusDescription = ResErrors.INVENTORIED_BY_IS_REQUIRED;
            oResult.Add(oStatus);
            return oResult;
          }
          
          if (item.Serialized) { //the item is serialized, need to handle serial numbers
            if ((SerialNumbers == null) || (SerialNumbers.Length == 0)) { //no serial numbers are provided, can't do anything
              oStatus.Status = ResStrings.FAILURE;
              oStatus.StatusDescription = ResErrors.SERIAL_NUMBERS_REQUIRED_FOR_COUNT;
              oResult.Add(oStatus);
              return oResult;
            }

            if (SerialNumbers.Length != QuantityCounted) { //the number of serial numbers must equal the quantity counted
              oStatus.Status = ResStrings.FAILURE;
              // The decimal count is compared with an integer array length, so a fractional count
              // such as 2.5 never matches. With 3 counted and 2 serials, [COUNT] becomes 3 and
              // [SNCOUNT] becomes 2 in the message.
              oStatus.StatusDescription = ResErrors.SERIAL_NUMBER_COUNT_WRONG.Replace("[COUNT]",QuantityCounted.ToString()).Replace("[SNCOUNT]",SerialNumbers.Length.ToString());
              oResult.Add(oStatus);
              return oResult;
            }
            
            foreach (ESN_SerialNumber serialNumber in SerialNumbers) { //validate that the serial numbers are all there
              // Any blank serial in the array fails the whole request before anything is written.
              if (string.IsNullOrWhiteSpace(serialNumber.SerialNumber)) {
                oStatus.Status = ResStrings.FAILURE;
                oStatus.StatusDescription = ResErrors.SERIAL_NUMBER_MISSING;
                oResult.Add(oStatus);
                return oResult;
              }
            }
          } 
          else if (SerialNumbers != null) { //the item isn't serialized but a SerialNumber is provided - we don't do anything with these
            // For a non-serialized item, a null array, an empty array or one element with a blank
            // serial are accepted and ignored. Two or more elements, or one non-blank serial, are
            // rejected.
            if (SerialNumbers.Length > 1 || (SerialNumbers.Length == 1 && !string.IsNullOrWhiteSpace(SerialNumbers[0].SerialNumber))) {
              oStatus.Status = ResStrings.FAILURE;
              oStatus.StatusDescription = ResErrors.SERIAL_NUMBERS_INAPPROPRIATE;
              oResult.Add(oStatus);
              return oResult;
            }
          }
            
          #endregion

          #region Do the Work
          // A single Command is created here, and both branches fill the same set of parameters
          // for ESN_InsertPhysicalInventoryCount.
          Command oCmd = new Command();
          oCmd.SetProcedure("[ESN_InsertPhysicalInventoryCount]");

          if (item.Serialized) { //for serialized items: start a transaction and insert each serial number
            Connection.BeginTrans("InsertPhysicalInventoryCounts"); //can use this for any amount of records because the stored procedure does modifications
            try {
              foreach (ESN_SerialNumber serialNumber in SerialNumbers) {
                oCmd.AddString("@vs_PhysicalInventoryNo", PhysicalInventoryNumber);
                oCmd.AddInt("@vi_ItemID ", item.ItemID);
                oCmd.AddInt("@vi_WarehouseID", warehouseID);
                oCmd.AddInt("@vi_BinID", binID);
                oCmd.AddDecimal("@vd_QuantityCounted", QuantityCounted);
                oCmd.AddString("@vs_InventoriedBy", InventoriedBy);
                oCmd.AddString("@vs_SerialNumber", serialNumber.SerialNumber);
                // The procedure's outcome is read from the @rb_Successful and @rs_ErrorMsg output
                // parameters after each execution.
                oCmd.AddBool("@rb_Successful", false, Command.ParameterDirection.Output);
                oCmd.AddString("@rs_ErrorMsg", "", 255, Command.ParameterDirection.Output);

                Connection.ExecuteCommand(oCmd);

                // A false success flag is turned into an exception, so the catch below rolls back
                // every serial inserted earlier in this transaction and reports the procedure's
                // message.
                if (!oCmd.ParameterBool("@rb_Successful"))
                {
                  throw new ApplicationException(oCmd.ParameterString("@rs_ErrorMsg"));
                }
              }
              Connection.CommitTrans("InsertPhysicalInventoryCounts"); //can use this for any amount of records because the stored procedure does modifications
              oStatus.Status = ResStrings.SUCCESS;
              oStatus.StatusDescription = string.Empty;
            }
            catch (Exception exCmd) {
              Connection.RollbackTrans("InsertPhysicalInventoryCounts"); //can use this for any amount of records because the stored procedure does modifications
              oStatus.Status = ResStrings.FAILURE;
              oStatus.StatusDescription = exCmd.Message;
              // The status is added and the method returns here, so the shared Add after the
              // branches is skipped. The finally block still closes the connection.
              oResult.Add(oStatus);

              return oResult;
            }
          }
          else { //for non-serialized items: just insert
            oCmd.AddString("@vs_PhysicalInventoryNo", PhysicalInventoryNumber);
            oCmd.AddInt("@vi_ItemID ", item.ItemID);
            oCmd.AddInt("@vi_WarehouseID", warehouseID);
            oCmd.AddInt("@vi_BinID", binID);
            oCmd.AddDecimal("@vd_QuantityCounted", QuantityCounted);
            oCmd.AddString("@vs_InventoriedBy", InventoriedBy);
            oCmd.AddString("@vs_SerialNumber", ""); //not used for non-serialized items
            oCmd.AddBool("@rb_Successful", false, Command.ParameterDirection.Output);
            oCmd.AddString("@rs_ErrorMsg", "", 255, Command.ParameterDirection.Output);

            // Non-serialized inserts run without a transaction. A false success flag becomes a
            // FAILURE status carrying the procedure's message, while an exception goes to the
            // outer catch.
            Connection.ExecuteCommand(oCmd);

            if (oCmd.ParameterBool("@rb_Successful"))
            {
              oStatus.Status = ResStrings.SUCCESS;
              oStatus.StatusDescription = string.Empty;
            }
            else
            {
              oStatus.Status = ResStrings.FAILURE;
              oStatus.StatusDescription = oCmd.ParameterString("@rs_ErrorMsg");
            }
          }
          #endregion


          oResult.Add(oStatus);
        }
        catch (Exception ex) {
          // Exceptions from the validation lookups or from the non-serialized insert are logged
          // and returned as a FAILURE status rather than rethrown.
          _oLog.Debug(ex.Message);
          DBUtils.CloseConnection();
          oStatus.Status = ResStrings.FAILURE;
          oStatus.StatusDescription = ex.Message;
          oResult.Add(oStatus);
        }
        finally { DBUtils.CloseConnection(); }

        return oResult;
      }
      #endregion TALVIVEXInsertPhysicalInventoryCount
        
      #endregion

        #endregion
    }
}
