/*
 * Implements several service operations on SerializedContract: updating and reading call notes,
 * adding or updating an item's vendor record, assigning a technician to a call, returning an
 * attachment's bytes, reading feature flags, and summarizing a customer's open service calls. Each
 * method picks the database instance, falling back to the DefaultDataBaseInstance setting. It then
 * checks the caller's rights with DBUtils.ValidateRights under its own operation name and
 * validates its parameters. Finally it runs a stored procedure or SQL string through the DG.DB
 * Command, Connection and Results types and maps the rows into a result list. Most methods report
 * problems through Status and StatusDescription on a single entry, while UpdateItemVendor rethrows
 * exceptions that escape its SQL step.
 */
using System;
using System.Security.Cryptography;
using System.ServiceModel.Web;
using System.Configuration;
using System.Collections.Generic;
using System.Web;
using System.ServiceModel;
using DG.DB;
using System.Web.UI;
using System.IO;
using System.Net.Mail;
using SolmeNo;
using SolmeNo.Resources;
using Rijndael = System.Security.Cryptography.RijndaelManaged;

namespace PriviLix.GARBERO.ESNService
{
    public partial class SerializedContract : ISerializedContract
    {
        #region Code For Implementation of service TALVIVEXUpdateCallNote



        public TALVIVEXUpdateCallNote TALVIVEXUpdateCallNote(
           string pgmid
            , string userid
            , string password
            , string dataBaseInstance
            , int noteDetailID
            , string callNumber
            , string note
            , string noteType
            , string userID
            , List<KeyValuePair<string, string>> additionalParameters
        )
        {
            // A blank or whitespace instance falls back to the DefaultDataBaseInstance app
            // setting; the chosen value becomes the CompanyID that rights are checked against.
            string db = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;

            // The single result entry is preset to SUCCESS and added before any work, then edited
            // in place, so every return path hands back that same entry.
            TALVIVEXUpdateCallNote privilixResultSet = new TALVIVEXUpdateCallNote();
            talviVexUpdateCallNote talviVexUpdateCallNote = new talviVexUpdateCallNote();
            talviVexUpdateCallNote.Status = ResStrings.SUCCESS;
            talviVexUpdateCallNote.StatusDescription = string.Empty;
            privilixResultSet.Add(talviVexUpdateCallNote);

            try
            {
                // First Validate the Passed in UserID/Password to see if the calling user has the required permissions:

                AuthInfo ai = new AuthInfo
                {
                    User = userid,
                    CompanyID = db,
                    Password = password,
                    Version = "8.5.0"
                };

                // Throws an InvalidOperationException if the user is unauthorized
                DBUtils.ValidateRights(ai, "TALVIVEXUpdateCallNote", (int)DBUtils.CO_RIGHTS_ENUM.rInsert, true);

                #region Get parameters
                // noteDetailID must be positive and every string must be non-blank. The userID
                // parameter is stored with the note and is separate from the caller's userid,
                // which is used only for authorization.
                if (noteDetailID <= 0 || string.IsNullOrWhiteSpace(callNumber) || string.IsNullOrWhiteSpace(note) || string.IsNullOrWhiteSpace(noteType)
                    || string.IsNullOrWhiteSpace(userID))
                {
                    talviVexUpdateCallNote.Status = ResStrings.FAILURE;
                    talviVexUpdateCallNote.StatusDescription = ResErrors.AT_LEAST_ONE_MISSING_PARAMETER;
                    return privilixResultSet;
                }

                // The call number and the note type are both checked against existing records
                // before anything is written, and each failure has its own message.
                if (!ServiceUtils.CallExists(callNumber))
                {
                    talviVexUpdateCallNote.Status = ResStrings.FAILURE;
                    talviVexUpdateCallNote.StatusDescription = ResErrors.CALL_NUMBER_NOT_FOUND;
                    return privilixResultSet;
                }

                if (!ServiceUtils.NoteTypeExists(noteType))
                {
                    talviVexUpdateCallNote.Status = ResStrings.FAILURE;
                    talviVexUpdateCallNote.StatusDescription = ResErrors.INVALID_NOTE_TYPE;
                    return privilixResultSet;
                }
                #endregion 

                // Create and Execute the SQL Command:
                Command oCmd = new Command();
                oCmd.SetProcedure("[DHD_UpdateCallNote]");

                #region Add Command Parameters
                oCmd.AddInt("@NoteDetailID", noteDetailID);
                oCmd.AddString("@CallNumber", callNumber);
                oCmd.AddString("@Note", note);
                oCmd.AddString("@NoteType", noteType);
                oCmd.AddString("@UserID", userID);
                #endregion

                #region Call SQL
                // The procedure's outcome is not read back; SUCCESS is reported whenever
                // ExecuteCommand returns without throwing, and any thrown error becomes FAILURE in
                // the catch below.
                Connection.ExecuteCommand(oCmd);
                #endregion

                #region Fill Result Set
                
                
                talviVexUpdateCallNote.Status = ResStrings.SUCCESS;
                #endregion
            }
            catch (Exception ex)
            {
                _oLog.Debug(ex.Message);
                talviVexUpdateCallNote.Status = ResStrings.FAILURE;
                talviVexUpdateCallNote.StatusDescription = ex.Message;
            }
            finally
            {
                // The finally closes the connection on every path, including the validation
                // returns above.
                DBUtils.CloseConnection();
            }
            return privilixResultSet;

        }
        #endregion Code For Implementation of service TALVIVEXUpdateCallNote

        #region Code For Implementation of service TALVIVEXGetCallNoteDetails



        public TALVIVEXGetCallNoteDetails TALVIVEXGetCallNoteDetails(
           string pgmid
            , string userid
            , string password
            , string dataBaseInstance
            , string ticketNumber
            , List<KeyValuePair<string, string>> additionalParameters
        )
        {
            string db = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;

            TALVIVEXGetCallNoteDetails privilixResultSet = new TALVIVEXGetCallNoteDetails();
            talviVexGetCallNoteDetails talviVexGetCallNoteDetails = new talviVexGetCallNoteDetails();
            talviVexGetCallNoteDetails.Status = ResStrings.SUCCESS;
            talviVexGetCallNoteDetails.StatusDescription = string.Empty;
            privilixResultSet.Add(talviVexGetCallNoteDetails);

            try
            {
                // First Validate the Passed in UserID/Password to see if the calling user has the required permissions:

                AuthInfo ai = new AuthInfo
                {
                    User = userid,
                    CompanyID = db,
                    Password = password,
                    Version = "8.5.0"
                };

                // Throws an InvalidOperationException if the user is unauthorized
                DBUtils.ValidateRights(ai, "TALVIVEXGetCallNoteDetails", (int)DBUtils.RightsCode.ViewRights, true);
                // The ticket number is checked only after authorization, so an unauthorized caller
                // gets the rights failure, not this one.
                if (string.IsNullOrWhiteSpace(ticketNumber))
                {
                    talviVexGetCallNoteDetails.Status = ResStrings.FAILURE;
                    talviVexGetCallNoteDetails.StatusDescription = ResErrors.TICKET_NUMBER_IS_REQUIRED;
                    return privilixResultSet;
                }

                // Maps note type IDs to whether this user may read them decrypted. Non-primary
                // notes whose type is missing from the map are left out of the result entirely.
                // Types mapped to false are returned with their stored text unchanged, and types
                // mapped to true are decrypted.
                Dictionary<int, bool> dicPermittedNoteTypes = EncryptionUtils.PermittedNoteTypes(userid);

                // Create and Execute the SQL Command:
                Command oCmd = new Command();
                oCmd.SetProcedure("[DHD_GetCallNotes]");
                oCmd.AddString("@TicketNumber", ticketNumber);

                Results oRs;
                //SQL
                if (Connection.ExecuteCommandWithRs(oCmd, out oRs))
                {
                    // Rows are read in order. If mapping any row throws, the catch sets FAILURE
                    // and breaks the loop, and notes already added stay in CallNoteArray.
                    while (oRs.HasMoreRecords())
                    {
                        try
                        {
                            talviVexCallNoteDetail temp = new talviVexCallNoteDetail();
                            temp.NoteDetailID = oRs.NZFieldValueInt("NoteDetailID");
                            temp.Note = oRs.NZFieldValueString("Note");
                            temp.User = oRs.NZFieldValueString("UserID");
                            temp.NoteType = oRs.NZFieldValueString("NoteType");
                            temp.NoteTypeDescription = oRs.NZFieldValueString("NoteTypeDescription");
                            temp.CreateDate = oRs.NZFieldValueDateTime("CreateDate");
                            temp.LastUpdate = oRs.NZFieldValueDateTime("LastUpdate");

                            bool isPrimaryNote;
                            // V.5.12.2.5 has the IsPrimaryNote field. But for customers that do not have it
                            // don't break.  Just look for NoteDetailID == null and set the primary flag.

                            try
                            {
                                isPrimaryNote = oRs.NZFieldValueBool("IsPrimaryNote");
                            }
                            catch
                            {
                                isPrimaryNote = oRs.FieldValueIsNull("NoteDetailID");
                            }

                            try
                            {
                                // If reading IsEditable as a bool throws, the column is read as an
                                // int instead, and only the value 1 counts as editable.
                                temp.IsEditable = oRs.NZFieldValueBool("IsEditable");
                            }
                            catch
                            {
                                temp.IsEditable = 1 == oRs.FieldValueInt("IsEditable");
                            }
                            
                            // Primary notes are always returned as stored; the permission map and
                            // decryption apply only to detail notes.
                            if (isPrimaryNote)
                            {
                                // Don't do any decryption
                                talviVexGetCallNoteDetails.CallNoteArray.Add(temp);
                            }
                            else
                            {

                                // The encryption info comes from the note's detail ID and the
                                // SCCallNoteDetails table name, and its TypeID selects the
                                // permission entry.
                                NoteEncryptionInfo info = new NoteEncryptionInfo(temp.NoteDetailID, "SCCallNoteDetails");
                                if (dicPermittedNoteTypes.ContainsKey(info.TypeID))
                                {
                                    if (dicPermittedNoteTypes[info.TypeID])
                                    {
                                        // Decrypt the note.
                                        NoteDetailEncryptor noteDetailEncryptor = new NoteDetailEncryptor(info);
                                        temp.Note = noteDetailEncryptor.Decrypt(temp.Note);                                  
                                    }
                                    talviVexGetCallNoteDetails.CallNoteArray.Add(temp);
                                }
                            }
                        }
                        #region Catch Exception
                        catch (Exception ex)
                        {
                            talviVexGetCallNoteDetails.Status = ResStrings.FAILURE;
                            talviVexGetCallNoteDetails.StatusDescription = ex.Message;
                            break;
                        }
                        #endregion
                        oRs.MoveNext();
                    } // while
                }

                // The results are closed after the loop, including after a break caused by a row
                // error.
                DG.DB.Connection.CloseResults(oRs);
            }
            catch (Exception ex)
            {
                _oLog.Debug(ex.Message);
                talviVexGetCallNoteDetails.Status = ResStrings.FAILURE;
                talviVexGetCallNoteDetails.StatusDescription = ex.Message;
            }
            finally
            {
                DBUtils.CloseConnection();
            }
            return privilixResultSet;

        }
        #endregion Code For Implementation of service TALVIVEXGetCallNoteDetails

        #region Code For Implementation of service ECIUPDATEITEMVENDOR



        public UpdateItemVendor UpdateItemVendor(
           string pgmid
            , string userid
            , string password
            , string dataBaseInstance
            , bool addIfNotExists
            , string itemNumber
            , decimal cost
            , string unitOfMeasure
            , decimal conversionFactor
            , string vendorProductNumber
            , string vendorNumber
            , bool? preferredVendor
            , List<KeyValuePair<string, string>> additionalParameters
        )
        {
            string db = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;

            UpdateItemVendor updateItemVendor = new UpdateItemVendor();
            // Unlike the other methods, the entry is added to the list only on each validation
            // return and after the SQL step. An exception from ValidateRights therefore reaches
            // the catches below and is rethrown.
            updateItemVendorList updateItemVendorList = new updateItemVendorList();

            try
            {
                // First Validate the Passed in UserID/Password to see if the calling user has the required permissions:

                AuthInfo ai = new AuthInfo
                {
                    User = userid,
                    CompanyID = db,
                    Password = password,
                    Version = "8.5.0"
                };

                // Throws an InvalidOperationException if the user is unauthorized
                DBUtils.ValidateRights(ai, "UpdateItemVendor", (int)DBUtils.RightsCode.ViewRights, true);

                #region Parameter Validation
                if (string.IsNullOrWhiteSpace(itemNumber))
                {
                    updateItemVendorList.Status = ResStrings.FAILURE;
                    updateItemVendorList.StatusDescription = ResErrors.ITEM_NUMBER_IS_REQUIRED;
                    updateItemVendor.Add(updateItemVendorList);
                    return updateItemVendor;
                }

                if (string.IsNullOrWhiteSpace(vendorNumber))
                {
                    updateItemVendorList.Status = ResStrings.FAILURE;
                    updateItemVendorList.StatusDescription = ResErrors.VENDOR_NUMBER_IS_REQUIRED;
                    updateItemVendor.Add(updateItemVendorList);
                    return updateItemVendor;
                }

                // When adding is allowed, a preferred flag must be supplied, because a new record
                // has no stored Preferred value to fall back on.
                if (addIfNotExists && (!preferredVendor.HasValue || preferredVendor == null))
                {
                    updateItemVendorList.Status = ResStrings.FAILURE;
                    updateItemVendorList.StatusDescription = ResErrors.PREFERRED_VENDOR_IS_REQUIRED;
                    updateItemVendor.Add(updateItemVendorList);
                    return updateItemVendor;
                }

                ESN_Item item = ItemUtils.GetItem(itemNumber);
                if (item == null)
                {
                    updateItemVendorList.Status = ResStrings.FAILURE;
                    updateItemVendorList.StatusDescription = ResErrors.ITEM_NUMBER_DOES_NOT_EXIST_IN_ERP;
                    updateItemVendor.Add(updateItemVendorList);
                    return updateItemVendor;
                }

                // The vendor number is resolved to its APVendors VendorID, and any result below 1
                // is treated as not found.
                int v = Utils.getIDFromNumber("APVendors", "VendorID", "VendorNumber", vendorNumber);
                if (v < 1)
                {
                    updateItemVendorList.Status = ResStrings.FAILURE;
                    updateItemVendorList.StatusDescription = ResErrors.VENDOR_NUMBER_DOES_NOT_EXIST_IN_ERP; ;
                    updateItemVendor.Add(updateItemVendorList);
                    return updateItemVendor;
                }

                #endregion

                // The existing item-vendor pairing decides the procedure. With none found,
                // addIfNotExists picks ESN_InsertItemVendor and otherwise the call fails. With one
                // found, ESN_UpdateItemVendor runs with the stored MfgNumber passed as
                // @PreviousMfgNumber alongside the new @MfgNumber.
                ESN_ItemVendor iv = ESN_ItemVendor.GetItemVendor(item.ItemID, v);

                // Create and Execute the SQL Command:
                Command oCmd = new Command();
                if (iv == null)
                {
                    if (addIfNotExists)
                        oCmd.SetProcedure("[ESN_InsertItemVendor]");
                    else
                    {
                        updateItemVendorList.Status = ResStrings.FAILURE;
                        updateItemVendorList.StatusDescription = ResErrors.NO_ITEM_VENDOR_RECORD_FOUND_TO_UPDATE;
                        updateItemVendor.Add(updateItemVendorList);
                        return updateItemVendor;
                    }
                }
                else
                {
                    oCmd.SetProcedure("[ESN_UpdateItemVendor]");
                    oCmd.AddString("@PreviousMfgNumber", iv.MfgNumber);
                }

                #region Add Command Parameters
                oCmd.AddInt("@ItemID", item.ItemID);
                oCmd.AddInt("@VendorID", v);
                oCmd.AddString("@MfgNumber", vendorProductNumber);
                oCmd.AddString("@PurchaseUM", unitOfMeasure);
                oCmd.AddDecimal("@ConvFactor", conversionFactor);
                oCmd.AddDecimal("@Cost", cost);
                // A null preferredVendor keeps the stored flag. This only happens on the update
                // path, since the insert path already required a value at the check above.
                if (preferredVendor == null)
                    preferredVendor = iv.Preferred;
                oCmd.AddBool("@Preferred", preferredVendor.Value);

                // Get the first 8 characters of THIS service's username to identify the user
                //  because ERP user ids are restricted to 8 characters
                string tmpUser = userid;
                // For example, the caller id "technician01" is cut to "technici"; ids of 8
                // characters or fewer pass unchanged.
                if (tmpUser.Length > 8) tmpUser = tmpUser.Substring(0, 8);

                oCmd.AddString("@UserID", tmpUser);
                #endregion

                #region Call SQL

                // SQL errors here become a FAILURE entry instead of an exception, and the
                // connection is closed in this inner finally whether the call worked or not.
                try
                {
                    Connection.ExecuteCommand(oCmd);
                    updateItemVendorList.Status = ResStrings.SUCCESS;
                }
                catch (Exception ex)
                {
                    updateItemVendorList.Status = ResStrings.FAILURE;
                    updateItemVendorList.StatusDescription = ex.Message;
                }
                finally
                {
                    DBUtils.CloseConnection();
                }

                #endregion
                // The entry is added after the SQL step whether it succeeded or failed.
                updateItemVendor.Add(updateItemVendorList);
            }
            catch (InvalidOperationException ex)
            {
                _oLog.Debug(ex.Message);
                DBUtils.CloseConnection();
                // Need to throw this back up or the calling program won't know that I/we didn't do anything.
                throw;
            }
            catch (Exception ex)
            {
                _oLog.Debug(ex.Message);
                DBUtils.CloseConnection();
                // Exceptions that are not InvalidOperationException are also logged and rethrown,
                // after the connection is closed.
                throw;
            }
            return updateItemVendor;
        }
        #endregion Code For Implementation of service ECIUPDATEITEMVENDOR

        #region Code For Implementation of service USFTUpdateServiceCallTech



        public USFTUpdateServiceCallTech USFTUpdateServiceCallTech(
           string pgmid
            , string userid
            , string password
            , string dataBaseInstance
            , string callNumber
            , string technicianNumber
            , List<KeyValuePair<string, string>> additionalParameters
        )
        {
            string db = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;

            USFTUpdateServiceCallTech results = new USFTUpdateServiceCallTech();
            usftUpdateServiceCallTech usftUpdateServiceCallTech = new usftUpdateServiceCallTech();
            // Status is not preset, so it is set only by a validation failure, by the assignment,
            // or by a catch.
            results.Add(usftUpdateServiceCallTech);

            try
            {
                // First Validate the Passed in UserID/Password to see if the calling user has the required permissions:

                AuthInfo ai = new AuthInfo
                {
                    User = userid,
                    CompanyID = db,
                    Password = password,
                    Version = "8.5.0"
                };

                // Throws an InvalidOperationException if the user is unauthorized
                DBUtils.ValidateRights(ai, "USFTUpdateServiceCallTech", (int)DBUtils.RightsCode.ViewRights, true);

                #region Parameter Validation
                if (string.IsNullOrWhiteSpace(callNumber))
                {
                    usftUpdateServiceCallTech.Status = ResStrings.FAILURE;
                    usftUpdateServiceCallTech.StatusDescription = ResErrors.CALL_NUMBER_IS_REQUIRED;
                    return results;
                }

                if (string.IsNullOrWhiteSpace(technicianNumber))
                {
                    usftUpdateServiceCallTech.Status = ResStrings.FAILURE;
                    usftUpdateServiceCallTech.StatusDescription = ResErrors.TECHNICIAN_NUMBER_IS_REQUIRED;
                    return results;
                }
                #endregion

                #region Call SQL
                try
                {
                    // The lookup of the call and technician and the update happen inside
                    // AssignTechToTicket; any exception from it becomes FAILURE with its message.
                    ServiceUtils.AssignTechToTicket(callNumber, technicianNumber);


                    usftUpdateServiceCallTech.Status = ResStrings.SUCCESS;
                }
                catch (Exception ex)
                {
                    usftUpdateServiceCallTech.Status = ResStrings.FAILURE;
                    usftUpdateServiceCallTech.StatusDescription = ex.Message;
                }
                #endregion
            }
            catch (Exception ex)
            {
                _oLog.Debug(ex.Message);

                usftUpdateServiceCallTech.Status = ResStrings.FAILURE;
                usftUpdateServiceCallTech.StatusDescription = ex.Message;
                results.Add(usftUpdateServiceCallTech);
            }
            finally
            {
                DBUtils.CloseConnection();
            }

            return results;
        }
        #endregion Code For Implementation of service USFTUpdateServiceCallTech

        #region Code For Implementation of service TALVIVEXAttachmentDetail2



        public TALVIVEXAttachmentDetail2 TALVIVEXAttachmentDetail2(
           string pgmid
            , string userid
            , string password
            , string dataBaseInstance
            , int DBFileID
            , List<KeyValuePair<string, string>> additionalParameters
        )
        {
            string db = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;

            TALVIVEXAttachmentDetail2 privilixResultSet = new TALVIVEXAttachmentDetail2();
            talviVexAttachmentDetail2 talviVexAttachmentDetail2 = new talviVexAttachmentDetail2();
            privilixResultSet.Add(talviVexAttachmentDetail2);

            // Authorization has its own try, so a refusal returns at once with the exception
            // message. The second try has no catch, so exceptions other than the file-load errors
            // pass to the caller after its finally closes the connection.
            try
            {

                // First Validate the Passed in UserID/Password to see if the calling user has the required permissions:

                AuthInfo ai = new AuthInfo
                {
                    User = userid,
                    CompanyID = db,
                    Password = password,
                    Version = "8.5.0"
                };

                // Throws an InvalidOperationException if the user is unauthorized
                DBUtils.ValidateRights(ai, "TALVIVEXAttachmentDetail2", (int)DBUtils.RightsCode.ViewRights, true);
            }
            catch (Exception ex)
            {
                talviVexAttachmentDetail2.Status = ResStrings.FAILURE;
                talviVexAttachmentDetail2.StatusDescription = ex.Message;
                _oLog.Debug(ex.Message);
                DBUtils.CloseConnection();
                return privilixResultSet;
            }

            try
            {

                #region Parameter validation
                // DBFileID must be positive; zero or a negative value fails before the database is
                // queried.
                if (DBFileID <= 0)
                {
                    talviVexAttachmentDetail2.Status = ResStrings.FAILURE;
                    talviVexAttachmentDetail2.StatusDescription = ResErrors.DBFILEID_IS_REQUIRED;
                    return privilixResultSet;
                }
                #endregion

                // Create and Execute the SQL Command:
                Command oCmd = new Command();
                oCmd.SetProcedure("[DHD_GetAttachment]");
                oCmd.AddInt("@DBFileID", DBFileID);

                Results oRs;
                //SQL
                if (Connection.ExecuteCommandWithRs(oCmd, out oRs))
                {
                    // Only the current row's Path, FileName and MimeHeader are read, and all three
                    // must be non-empty before the file location is built.
                    string path = oRs.NZFieldValueString("Path");
                    string fileName = oRs.NZFieldValueString("FileName");
                    string mimeHeader = oRs.NZFieldValueString("MimeHeader");

                    if (path.Length == 0 || fileName.Length == 0 || mimeHeader.Length == 0)
                    {
                        talviVexAttachmentDetail2.Status = ResStrings.FAILURE;
                        talviVexAttachmentDetail2.StatusDescription = ResErrors.ATTACHMENT_INFO_MISSING;
                        return privilixResultSet;
                    }
                    // Builds the stored file name from the folder, the base name, the DBFileID and
                    // the extension. For example, Path "D:\Files", FileName "report.pdf" and
                    // DBFileID 42 give "D:\Files\report_42_0.pdf".
                    string filespec = string.Format("{0}\\{1}_{2}_0{3}"
                        , path
                       , Path.GetFileNameWithoutExtension(fileName)
                        , DBFileID
                        , Path.GetExtension(fileName));


                    #region Set talviVexAttachmentDetail2 properties
                    talviVexAttachmentDetail2.FileName = fileName;
                    talviVexAttachmentDetail2.MimeHeader = mimeHeader;
                    #endregion


                    // Load and send the file

                    try
                    {
                        try
                        {
                            #region Load the file
                            // The whole file is read into memory and returned as Base64, which is
                            // about four thirds of the file size.
                            byte[] filebytes = File.ReadAllBytes(filespec);
                            talviVexAttachmentDetail2.AttachmentDocument = Convert.ToBase64String(filebytes);
                            talviVexAttachmentDetail2.Status = ResStrings.SUCCESS;
                            talviVexAttachmentDetail2.StatusDescription = string.Empty;
                            #endregion
                        }
                        catch (System.IO.FileNotFoundException fnf)
                        {
                            talviVexAttachmentDetail2.Status = ResStrings.FAILURE;
                            // The FILE_NOT_FOUND template has its [FILESPEC] placeholder replaced
                            // by the built path, so the caller sees exactly which file was looked
                            // for.
                            talviVexAttachmentDetail2.StatusDescription = ResErrors.FILE_NOT_FOUND.Replace("[FILESPEC]", filespec);
                            _oLog.Debug(ResStrings.FILE_NOT_FOUND + ": " + filespec + " - " + fnf.Message);
                        }
                        catch (Exception ex)
                        {
                            talviVexAttachmentDetail2.Status = ResStrings.FAILURE;
                            talviVexAttachmentDetail2.StatusDescription = ResErrors.FILE_LOAD_FAILED.Replace("[FILESPEC]", filespec).Replace("[EXCEPTION]", ex.Message);
                            _oLog.Debug(ResStrings.FILE_LOAD_FAILURE + ": " + filespec + " - " + ex.Message);
                        }
                    }
                    catch (Exception loadEx)
                    {
                        talviVexAttachmentDetail2.Status = ResStrings.FAILURE;
                        talviVexAttachmentDetail2.StatusDescription = ResErrors.FILE_LOAD_FAILED.Replace("[FILESPEC]", filespec).Replace("[EXCEPTION]", loadEx.Message);
                        _oLog.Debug(loadEx.Message);
                    }
                }
                else
                {
                    // When the procedure returns no result set, the call fails with
                    // NO_DATA_RETURNED.
                    talviVexAttachmentDetail2.Status = ResStrings.FAILURE;
                    talviVexAttachmentDetail2.StatusDescription = ResErrors.NO_DATA_RETURNED;
                }
            }
            finally
            {
                DBUtils.CloseConnection();
            }
            return privilixResultSet;

        }
        #endregion Code For Implementation of service TALVIVEXAttachmentDetail

        #region Code For Implementation of service TALVIVEXIsFeatureEnabled

        public TALVIVEXIsFeatureEnabled TALVIVEXIsFeatureEnabled(
           string pgmid
            , string userid
            , string password
            , string dataBaseInstance
            , List<KeyValuePair<string, string>> additionalParameters
        )
        {
            string db = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;

            TALVIVEXIsFeatureEnabled privilixResultSet = new TALVIVEXIsFeatureEnabled();
            talviVexIsFeatureEnabled talviVexIsFeatureEnabled = new talviVexIsFeatureEnabled();
            privilixResultSet.Add(talviVexIsFeatureEnabled);

            try
            {
                // First Validate the Passed in UserID/Password to see if the calling user has the required permissions:

                AuthInfo ai = new AuthInfo
                {
                    User = userid,
                    CompanyID = db,
                    Password = password,
                    Version = "8.5.0"
                };

                // Throws an InvalidOperationException if the user is unauthorized
                DBUtils.ValidateRights(ai, "TALVIVEXIsFeatureEnabled", (int)DBUtils.RightsCode.ViewRights, true);

                // Create and Execute the SQL Command:
                Command oCmd = new Command();
                // The procedure takes no parameters; the five flags are read from the row it
                // returns.
                oCmd.SetProcedure("[DHD_IsFeatureEnabled]");

                Results oRs;
                //SQL
                if (Connection.ExecuteCommandWithRs(oCmd, out oRs))
                {
                    talviVexIsFeatureEnabled.ServiceableItemsEnabled = oRs.NZFieldValueBool("ServiceableItemsEnabled");
                    talviVexIsFeatureEnabled.EncryptedNotesEnabled = oRs.NZFieldValueBool("EncryptedNotesEnabled");
                    talviVexIsFeatureEnabled.TrackableHoldCodesEnabled = oRs.NZFieldValueBool("TrackableHoldCodesEnabled");
                    talviVexIsFeatureEnabled.AgentQueuesEnabled = oRs.NZFieldValueBool("AgentQueuesEnabled");
                    talviVexIsFeatureEnabled.MultiCurrencyEnabled = oRs.NZFieldValueBool("MultiCurrencyEnabled");
                    talviVexIsFeatureEnabled.Status = ResStrings.SUCCESS;
                    talviVexIsFeatureEnabled.StatusDescription = string.Empty;
                }
                else
                {
                    // With no result set the status is still SUCCESS, with NO_DATA_RETURNED as the
                    // description and the flags left unassigned.
                    talviVexIsFeatureEnabled.Status = ResStrings.SUCCESS;
                    talviVexIsFeatureEnabled.StatusDescription = ResErrors.NO_DATA_RETURNED;
                }
            }
            catch (Exception ex)
            {
                _oLog.Debug(ex.Message);
                talviVexIsFeatureEnabled.Status = ResStrings.FAILURE;
                talviVexIsFeatureEnabled.StatusDescription = ex.Message;
            }
            finally
            {
                DBUtils.CloseConnection();
            }
            return privilixResultSet;

        }
        #endregion Code For Implementation of service TALVIVEXIsFeatureEnabled

        #region Code For Implementation of service TALVIVEXGetCustomerServiceSummary2

        public TALVIVEXGetCustomerServiceSummary2 TALVIVEXGetCustomerServiceSummary2(
           string pgmid
            , string userid
            , string password
            , string dataBaseInstance
            , string CustomerNumber
            , DateTime Today
            , List<KeyValuePair<string, string>> additionalParameters
        )
        {
            string db = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;

            TALVIVEXGetCustomerServiceSummary2 privilixResultSet = new TALVIVEXGetCustomerServiceSummary2();
            talviVexGetCustomerServiceSummary2 talviVexGetCustomerServiceSummary2 = new talviVexGetCustomerServiceSummary2();
            talviVexGetCustomerServiceSummary2.Status = ResStrings.SUCCESS;
            talviVexGetCustomerServiceSummary2.StatusDescription = string.Empty;
            privilixResultSet.Add(talviVexGetCustomerServiceSummary2);

            try
            {
                // First Validate the Passed in UserID/Password to see if the calling user has the required permissions:

                AuthInfo ai = new AuthInfo
                {
                    User = userid,
                    CompanyID = db,
                    Password = password,
                    Version = "8.5.0"
                };

                // Throws an InvalidOperationException if the user is unauthorized
                DBUtils.ValidateRights(ai, "TALVIVEXGetCustomerServiceSummary2", (int)DBUtils.RightsCode.ViewRights, true);


                // A blank customer number fails before any query runs.
                if (string.IsNullOrWhiteSpace(CustomerNumber))
                {
                    talviVexGetCustomerServiceSummary2.Status = ResStrings.FAILURE;
                    talviVexGetCustomerServiceSummary2.StatusDescription = ResErrors.CONTRACT_NUMBER_IS_REQUIRED;
                    return privilixResultSet;
                }

                // The [@CustomerNumber] placeholder is filled from addString. The count confirms
                // the customer exists before the summary procedure runs, and a count below 1
                // returns CUSTOMER_NOT_FOUND.
                SQLString sql = new SQLString("SELECT COUNT(*) FROM ARCustomers WHERE CustomerNumber=[@CustomerNumber]");
                sql.addString("@CustomerNumber", CustomerNumber);
                //SQL
                Results oRs;
                Connection.ExecuteSQLStringWithRs(sql, out oRs);
                if (oRs.FieldValueInt(0) < 1)
                {
                    talviVexGetCustomerServiceSummary2.Status = ResStrings.FAILURE;
                    talviVexGetCustomerServiceSummary2.StatusDescription = ResErrors.CUSTOMER_NOT_FOUND;
                    return privilixResultSet;
                }
                DG.DB.Connection.CloseResults(oRs);

                // Create and Execute the SQL Command:
                Command oCmd = new Command();
                // The results are read as two sets: one row of open-call counts split by age and
                // by hours open, then one row per call. Today is passed in so the procedure
                // measures ages from the caller's date.
                oCmd.SetProcedure("DHD_GetCustomerServiceSummary");
                oCmd.AddString("@CustomerNumber", CustomerNumber);
                oCmd.AddDateTime("@Today", Today);

                //SQL
                if (Connection.ExecuteCommandWithRs(oCmd, out oRs))
                {

                    var infoArray = new ECIDHDGCSS2CustomerInfoArray();
                    var callsArray = new ECIDHDGCSS2Calls();
                    // Only the first row of the first set is used. If that set has no row, the
                    // method returns with NO_DATA_RETURNED while Status stays at its preset
                    // SUCCESS.
                    if (oRs.HasMoreRecords())
                    {
                        privilixDGDGCSS2CustomerInfo temp = new privilixDGDGCSS2CustomerInfo();
                        temp.TotalOpenCalls = oRs.FieldValueInt("TotalOpenCalls");
                        temp.OpenCallsUnder31 = oRs.FieldValueInt("OpenCallsUnder31");
                        temp.OpenCallsOver30 = oRs.FieldValueInt("OpenCallsOver30");
                        temp.OpenCallsOver60 = oRs.FieldValueInt("OpenCallsOver60");
                        temp.OpenCallsOver90 = oRs.FieldValueInt("OpenCallsOver90");
                        temp.OpenCallsOver120 = oRs.FieldValueInt("OpenCallsOver120");
                        temp.OpenCallsUnder1Hour = oRs.FieldValueInt("OpenCallsUnder1Hour");
                        temp.OpenCallsUnder2Hours = oRs.FieldValueInt("OpenCallsUnder2Hours");
                        temp.OpenCallsUnder3Hours = oRs.FieldValueInt("OpenCallsUnder3Hours");
                        temp.OpenCallsUnder4Hours = oRs.FieldValueInt("OpenCallsUnder4Hours");
                        temp.OpenCallsOver4Hours = oRs.FieldValueInt("OpenCallsOver4Hours");
                        infoArray.Add(temp);
                    }
                    else
                    {
                        talviVexGetCustomerServiceSummary2.StatusDescription = ResErrors.NO_DATA_RETURNED;
                        return privilixResultSet;
                    }
                    // The calls set is optional; without it ServiceCalls is still assigned, as an
                    // empty list.
                    if (oRs.HasMoreResults())
                    {

                        oRs.NextResults();
                        while (oRs.HasMoreRecords())
                        {
                            try
                            {
                                privilixDHDGCSS2Call temp = new privilixDHDGCSS2Call();
                                temp.CallNumber = oRs.FieldValueString("Number");
                                temp.Title = oRs.FieldValueString("Title");
                                temp.Status = oRs.FieldValueString("Status");
                                temp.StatusDescription = oRs.FieldValueString("StatusDesc");
                                temp.OnHoldDescription = oRs.FieldValueString("OnHoldDesc");
                                temp.Type = oRs.FieldValueString("Type");
                                // Dates are returned as "yyyy-MM-dd HH:mm:ss" strings. A null
                                // ExpirationDate becomes an empty string, while StartDate is read
                                // without a null check.
                                temp.StartDate = oRs.FieldValueDateTime("StartDate").ToString("yyyy-MM-dd HH:mm:ss");
                                temp.ExpirationDate = oRs.FieldValueIsNull("ExpirationDate") ? "" : oRs.FieldValueDateTime("ExpirationDate").ToString("yyyy-MM-dd HH:mm:ss");
                                temp.Priority = oRs.FieldValueString("Priority");
                                temp.AssignedTo = oRs.FieldValueString("AssignedTo");
                                temp.CallerName = oRs.FieldValueString("CallerName");
                                callsArray.Add(temp);
                            }
                            #region Catch Exception
                            catch
                            {
                                // A row that fails to map ends reading without any error status;
                                // calls already read are kept, and the result still reports
                                // SUCCESS.
                                break;
                            }
                            #endregion

                            oRs.MoveNext();
                        }
                    }
                    // Both arrays are assigned only here, after the loop, so the early return
                    // above leaves CustomerInfo and ServiceCalls unset.
                    talviVexGetCustomerServiceSummary2.CustomerInfo = infoArray;
                    talviVexGetCustomerServiceSummary2.ServiceCalls = callsArray;
                    talviVexGetCustomerServiceSummary2.Status = ResStrings.SUCCESS;
                    talviVexGetCustomerServiceSummary2.StatusDescription = string.Empty;
                }
                else
                {
                    // When no result set comes back, the status stays SUCCESS and only the
                    // description reports NO_DATA_RETURNED.
                    talviVexGetCustomerServiceSummary2.Status = ResStrings.SUCCESS;
                    talviVexGetCustomerServiceSummary2.StatusDescription = ResErrors.NO_DATA_RETURNED;
                }

                DG.DB.Connection.CloseResults(oRs);
            }
            catch (Exception ex)
            {
                _oLog.Debug(ex.Message);
                talviVexGetCustomerServiceSummary2.Status = ResStrings.FAILURE;
                talviVexGetCustomerServiceSummary2.StatusDescription = ex.Message;
            }
            finally
            {
                DBUtils.CloseConnection();
            }
            return privilixResultSet;

        }
        #endregion Code For Implementation of service TALVIVEXGetCustomerServiceSummary2
    }
}
