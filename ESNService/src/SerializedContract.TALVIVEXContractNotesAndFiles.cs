/*
 * Reads, adds, edits and deletes contract detail notes, checks whether a contact email address is
 * unique, and stores metadata for files attached to service calls or work order note details. Each
 * operation is a method on the partial SerializedContract class, and each follows the same shape.
 * It picks the database instance, builds an AuthInfo and calls DBUtils.ValidateRights under its
 * own method name, checks arguments, runs COUNT(*) existence queries, and then calls one stored
 * procedure. Each reply is a collection holding one item whose Status is SUCCESS or FAILURE, with
 * a StatusDescription; an exception raised inside the try block becomes a FAILURE item carrying
 * its message. Every method's finally block calls DBUtils.CloseConnection, so the connection is
 * closed on early validation returns as well.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.ServiceModel;
using System.Configuration;

using SolmeNo;
using SolmeNo.Resources;

using DG.DB;

using log4net;


namespace PriviLix.GARBERO.ESNService
{
    public partial class SerializedContract : ISerializedContract
    {
        /// <summary>
        /// Returns one item whose NoteDetails lists the notes of a contract detail that the caller
        /// may see, with the text of encrypted note types decrypted. The steps run in order: rights
        /// check, ID range check, existence count, stored procedure read, then filtering by the
        /// user's permitted note types.
        /// </summary>
        public TALVIVEXGetContractDetailNoteDetails TALVIVEXGetContractDetailNoteDetails(string pgmid, string userid, string password, string dataBaseInstance, int ContractDetailID, List<KeyValuePair<string, string>> additionalParameters)
        {
            // A null, empty or whitespace-only instance falls back to the DefaultDataBaseInstance
            // app setting. The chosen value becomes the AuthInfo CompanyID, so it selects the
            // company the rights check runs against.
            var dataBaseInstanceToUse = string.IsNullOrWhiteSpace(dataBaseInstance) ?
                    ConfigurationManager.AppSettings["DefaultDataBaseInstance"] :
                    dataBaseInstance;

            // The outer object is the collection sent back to the caller. The item below is filled
            // in as the method proceeds, and one item is added to the collection on every path.
            TALVIVEXGetContractDetailNoteDetails oGetContractDetailNoteData = new TALVIVEXGetContractDetailNoteDetails();
            talviVexGetContractDetailNoteDetails oGetContractDetailNote = new talviVexGetContractDetailNoteDetails();

            try
            {

                // Carries the caller's credentials and the resolved instance into the rights
                // check; Version is fixed at "8.5.0" in every method here.
                AuthInfo oAuth = new AuthInfo
                {
                    User = userid,
                    CompanyID = dataBaseInstanceToUse,
                    Password = password,
                    Version = "8.5.0"
                };

                // The rights key is the current method's name, obtained by reflection, so renaming
                // this method changes which right is checked. Any exception ValidateRights throws
                // is caught below and returned as a FAILURE item.
                DBUtils.ValidateRights(oAuth, MethodBase.GetCurrentMethod().Name, (int)DBUtils.RightsCode.ViewRights, true);

                // Zero and negative IDs are rejected before any query runs, with
                // INVALID_CONTRACT_DETAIL_ID rather than the not-found error.
                if (ContractDetailID <= 0)
                {
                    oGetContractDetailNote.Status = ResStrings.FAILURE;
                    oGetContractDetailNote.StatusDescription = ResErrors.INVALID_CONTRACT_DETAIL_ID;
                    oGetContractDetailNoteData.Add(oGetContractDetailNote);

                    return oGetContractDetailNoteData;
                }

                //Check ContractDetailID exist in DB or NOT.
                SQLString sSQL = new SQLString("SELECT COUNT(*) FROM SCContractDetails WHERE ContractDetailID=[@ContractDetailID]");
                // Fills the [@ContractDetailID] placeholder in the SQL text above with the integer
                // argument.
                sSQL.addInt("@ContractDetailID", ContractDetailID);

                Results DBResult;
                // The single row holds the COUNT(*) value, which is read below as column 0.
                Connection.ExecuteSQLStringWithRs(sSQL, out DBResult);

                // A count below 1 means no such contract detail. For example, an ID with no row in
                // SCContractDetails returns FAILURE with SPECIFIED_CONTRACT_DETAIL_NOT_FOUND, and
                // the stored procedure never runs.
                if (DBResult.FieldValueInt(0) < 1)
                {
                    oGetContractDetailNote.Status = ResStrings.FAILURE;
                    oGetContractDetailNote.StatusDescription = ResErrors.SPECIFIED_CONTRACT_DETAIL_NOT_FOUND;
                    oGetContractDetailNoteData.Add(oGetContractDetailNote);

                    return oGetContractDetailNoteData;
                }
                // Closes the count result before the same DBResult variable receives the stored
                // procedure output.
                Connection.CloseResults(DBResult);

                // Holds every note row the procedure returns, before any permission filtering.
                TALVIVEXGetContractDetailNotes oGetContractDetailNoteDetailData = new TALVIVEXGetContractDetailNotes();
                Command cmd = new Command();

                cmd.SetProcedure("[DHD_GetContractDetailNoteDetails]");
                cmd.AddInt("@ContractDetailID", ContractDetailID);

                // When execution reports false, the else branch answers SUCCESS with an empty list
                // and NO_DATA_RETURNED, not FAILURE.
                if (Connection.ExecuteCommandWithRs(cmd, out DBResult))
                {
                    // Copies the four columns of each row into a new note object. MoveNext at the
                    // end of each pass advances the cursor; without it the loop would not end.
                    while (DBResult.HasMoreRecords())
                    {
                        talviVexGetContractDetailNote oGetContractDetailNoteDetail = new talviVexGetContractDetailNote();

                        oGetContractDetailNoteDetail.NoteID = DBResult.FieldValueInt("NoteID");
                        oGetContractDetailNoteDetail.NoteDetailID = DBResult.FieldValueInt("NoteDetailID");
                        oGetContractDetailNoteDetail.Note = DBResult.FieldValueString("Note");
                        oGetContractDetailNoteDetail.NoteType = DBResult.FieldValueString("NoteType");
                        oGetContractDetailNoteDetailData.Add(oGetContractDetailNoteDetail);

                        DBResult.MoveNext();
                    }
                    Connection.CloseResults(DBResult);

                    // The map's keys are the note type IDs the user may see. A true value means
                    // notes of that type hold cipher text and must be decrypted before they are
                    // returned.
                    var permittedNoteTypes = EncryptionUtils.PermittedNoteTypes(userid);
                    // With no permitted types, every fetched note is discarded. The reply is still
                    // SUCCESS, with NO_DATA_RETURNED and an empty NoteDetails list.
                    if (permittedNoteTypes.Count == 0)
                    {
                        Connection.CloseResults(DBResult);
                        oGetContractDetailNoteDetailData.Clear();

                        oGetContractDetailNote.NoteDetails = oGetContractDetailNoteDetailData;
                        oGetContractDetailNote.Status = ResStrings.SUCCESS;
                        oGetContractDetailNote.StatusDescription = ResErrors.NO_DATA_RETURNED;
                        oGetContractDetailNoteData.Add(oGetContractDetailNote);

                        return oGetContractDetailNoteData;
                    }

                    // Receives only the permitted notes, already decrypted where their type
                    // requires it.
                    var encryptedNotes = new TALVIVEXGetContractDetailNotes();

                    // Note Detail permissions and Decryption
                    foreach (var noteDetail in oGetContractDetailNoteDetailData)
                    {
                        // The type used for the permission test comes from NoteEncryptionInfo,
                        // built from the note detail ID. The NoteType string read from the row
                        // plays no part in this decision.
                        var noteInfo = new NoteEncryptionInfo(noteDetail.NoteDetailID);

                        // For example, with a map {3: true, 5: false}, a type 3 note is decrypted
                        // and kept, a type 5 note is kept as stored, and a type 7 note is dropped.
                        if (permittedNoteTypes.ContainsKey(noteInfo.TypeID))
                        {
                            if (permittedNoteTypes[noteInfo.TypeID])
                            {
                                // Permissions set to encrypted
                                // Decrypt cipher text
                                var encryptor = new NoteDetailEncryptor(noteInfo);

                                // Overwrites the Note text in place on the same object that is in
                                // the unfiltered list.
                                noteDetail.Note = encryptor.Decrypt(noteDetail.Note);
                            }

                            // Only the ContainsKey test decides whether a note is kept; the
                            // true/false value affects decryption alone.
                            encryptedNotes.Add(noteDetail);
                        }
                    }

                    //swap out results data for the permitted notes
                    oGetContractDetailNoteDetailData = encryptedNotes;

                    // If we processed all but had no results then report this in the response
                    if (oGetContractDetailNoteDetailData.Count == 0)
                        oGetContractDetailNote.StatusDescription = ResErrors.NO_DATA_RETURNED;

                    // Status stays SUCCESS even when filtering removed every note; only the
                    // StatusDescription set just above marks that empty case.
                    oGetContractDetailNote.NoteDetails = oGetContractDetailNoteDetailData;
                    oGetContractDetailNote.Status = ResStrings.SUCCESS;

                    oGetContractDetailNoteData.Add(oGetContractDetailNote);
                }
                else
                {
                    // This branch returns the list still empty, because the read loop above never
                    // ran.
                    Connection.CloseResults(DBResult);

                    oGetContractDetailNote.NoteDetails = oGetContractDetailNoteDetailData;
                    oGetContractDetailNote.Status = ResStrings.SUCCESS;
                    oGetContractDetailNote.StatusDescription = ResErrors.NO_DATA_RETURNED;

                    oGetContractDetailNoteData.Add(oGetContractDetailNote);
                }
            }
            catch (Exception ex)
            {
                // Only the message is logged, at log4net Debug level, and the same text is
                // returned to the caller as StatusDescription.
                _oLog.Debug(ex.Message);
                // A fresh item is used, so the partly filled one built in the try block is not
                // part of the reply.
                talviVexGetContractDetailNoteDetails oGetContractDetailNoteDetails = new talviVexGetContractDetailNoteDetails();
                oGetContractDetailNoteDetails.Status = ResStrings.FAILURE;
                oGetContractDetailNoteDetails.StatusDescription = ex.Message;
                oGetContractDetailNoteData.Add(oGetContractDetailNoteDetails);
            }
            finally
            {
                // Runs on every exit from the try block, including its early returns.
                DBUtils.CloseConnection();
            }

            return oGetContractDetailNoteData;
        }


        /// <summary>
        /// Reports in IsUnique whether an email address is unique. EmailAddress is required.
        /// ContactNumber is optional, but when it is given it must match a row in CMContacts before
        /// the uniqueness procedure runs.
        /// </summary>
        public TALVIVEXGetContactEmailAddressUniqueness TALVIVEXGetContactEmailAddressUniqueness(string pgmid, string userid, string password, string dataBaseInstance, string EmailAddress, string ContactNumber, List<KeyValuePair<string, string>> additionalParameters)
        {
            // Uses the same blank-to-DefaultDataBaseInstance fallback as the other operations.
            string dataBaseInstanceToUse = string.IsNullOrWhiteSpace(dataBaseInstance) ?
                    ConfigurationManager.AppSettings["DefaultDataBaseInstance"] :
                    dataBaseInstance;

            TALVIVEXGetContactEmailAddressUniqueness oEmailAddressUniqueness = new TALVIVEXGetContactEmailAddressUniqueness();
            // This single item is reused on every path, including the catch block.
            talviVexGetContactEmailAddressUniqueness oEmailAddressIsUnique = new talviVexGetContactEmailAddressUniqueness();

            try
            {
                AuthInfo oAuth = new AuthInfo
                {
                    User = userid,
                    CompanyID = dataBaseInstanceToUse,
                    Password = password,
                    Version = "8.5.0"
                };

                // Requests view rights, as the note read does, because this operation only
                // queries.
                DBUtils.ValidateRights(oAuth, MethodBase.GetCurrentMethod().Name, (int)DBUtils.RightsCode.ViewRights, true);

                // A whitespace-only address counts as missing and returns
                // AT_LEAST_ONE_MISSING_PARAMETER before any query runs.
                if (string.IsNullOrWhiteSpace(EmailAddress))
                {
                    oEmailAddressIsUnique.Status = ResStrings.FAILURE;
                    oEmailAddressIsUnique.StatusDescription = ResErrors.AT_LEAST_ONE_MISSING_PARAMETER;
                    oEmailAddressUniqueness.Add(oEmailAddressIsUnique);

                    return oEmailAddressUniqueness;
                }

                //Check ContactNumber exist in DB or NOT.
                if (!string.IsNullOrWhiteSpace(ContactNumber))
                {
                    // Reached only for a non-blank contact number. A blank one skips this check
                    // entirely and still reaches the procedure below.
                    SQLString sSQL = new SQLString("SELECT COUNT(*) FROM CMContacts WHERE ContactNumber=[@ContactNumber]");
                    sSQL.addString("@ContactNumber", string.IsNullOrWhiteSpace(ContactNumber) ? "" : ContactNumber);
                    
                    Results DBResult;
                    Connection.ExecuteSQLStringWithRs(sSQL, out DBResult);

                    // A count below 1 returns FAILURE with CONTACT_NOT_FOUND, and the uniqueness
                    // procedure is never called.
                    if (DBResult.FieldValueInt(0) < 1)
                    {
                        oEmailAddressIsUnique.Status = ResStrings.FAILURE;
                        oEmailAddressIsUnique.StatusDescription = ResErrors.CONTACT_NOT_FOUND;
                        oEmailAddressUniqueness.Add(oEmailAddressIsUnique);

                        return oEmailAddressUniqueness;
                    }
                    Connection.CloseResults(DBResult);
                }

                //Check email is unique or NOT.
                Command cmd = new Command();
                // The procedure receives both the address and the contact number exactly as given,
                // including a null or blank contact number.
                cmd.SetProcedure("[DHD_GetContactEmailAddressUniqueness]");
                cmd.AddString("@EmailAddress", EmailAddress);
                cmd.AddString("@ContactNumber", ContactNumber);


                Results RS;
                // If execution reports false, IsUnique is never assigned, yet the item below is
                // still returned with SUCCESS.
                if (Connection.ExecuteCommandWithRs(cmd, out RS))
                {
                    // Reads the uniqueness answer from column 0 of the first returned row.
                    oEmailAddressIsUnique.IsUnique = RS.FieldValueBool(0);
                }

                oEmailAddressIsUnique.Status = ResStrings.SUCCESS;
                oEmailAddressIsUnique.StatusDescription = String.Empty;
                oEmailAddressUniqueness.Add(oEmailAddressIsUnique);

            }
            catch (Exception ex)
            {
                _oLog.Debug(ex.Message);

                // Unlike the note methods, the catch block reuses the same item, so any value
                // already set on it goes back alongside the FAILURE status.
                oEmailAddressIsUnique.Status = ResStrings.FAILURE;
                oEmailAddressIsUnique.StatusDescription = ex.Message;
                oEmailAddressUniqueness.Add(oEmailAddressIsUnique);
            }
            finally
            {
                DBUtils.CloseConnection();
            }

            return oEmailAddressUniqueness;
        }

        /// <summary>
        /// Replaces the text and type of an existing note detail. NoteDetailID must be positive,
        /// and Note and NoteType must be non-blank. The ID must exist in
        /// SCContractDetailNoteDetails and the type in SHNoteTypes before
        /// DHD_EditContractDetailNoteDetail runs.
        /// </summary>
        public TALVIVEXEditContractDetailNoteDetail TALVIVEXEditContractDetailNoteDetail(string pgmid, string userid, string password, string dataBaseInstance, int NoteDetailID, string Note, string NoteType, List<KeyValuePair<string, string>> additionalParameters)
        {
            var dataBaseInstanceToUse = string.IsNullOrWhiteSpace(dataBaseInstance) ?
                    ConfigurationManager.AppSettings["DefaultDataBaseInstance"] :
                    dataBaseInstance;

            TALVIVEXEditContractDetailNoteDetail oEditContractDetailNoteData = new TALVIVEXEditContractDetailNoteDetail();

            try
            {
                var oAuth = new AuthInfo
                {
                    User = userid,
                    CompanyID = dataBaseInstanceToUse,
                    Password = password,
                    Version = "8.5.0"
                };

                // The rights code here is the literal 1, where the read operations pass
                // RightsCode.ViewRights.
                DBUtils.ValidateRights(oAuth, MethodBase.GetCurrentMethod().Name, 1, true);

                // The three argument checks share one outcome, so the reply does not say which
                // argument failed; all report AT_LEAST_ONE_MISSING_PARAMETER.
                if (NoteDetailID <= 0 || string.IsNullOrWhiteSpace(Note) || string.IsNullOrWhiteSpace(NoteType))
                {
                    talviVexEditContractDetailNoteDetail oEditContractDetailNote = new talviVexEditContractDetailNoteDetail();

                    oEditContractDetailNote.Status = ResStrings.FAILURE;
                    oEditContractDetailNote.StatusDescription = ResErrors.AT_LEAST_ONE_MISSING_PARAMETER;
                    oEditContractDetailNoteData.Add(oEditContractDetailNote);

                    return oEditContractDetailNoteData;
                }

                SQLString sSQL = new SQLString("SELECT COUNT(*) FROM SCContractDetailNoteDetails WHERE NoteDetailID=[@NoteDetailID]");
                sSQL.addInt("@NoteDetailID", NoteDetailID);

                Results DBResult;
                Connection.ExecuteSQLStringWithRs(sSQL, out DBResult);

                // An unknown note detail ID returns NOTE_DETAIL_NOT_FOUND before the note type is
                // looked up, so that error takes precedence over INVALID_NOTE_TYPE.
                if (DBResult.FieldValueInt(0) < 1)
                {
                    talviVexEditContractDetailNoteDetail oEditContractDetailNote = new talviVexEditContractDetailNoteDetail();

                    oEditContractDetailNote.Status = ResStrings.FAILURE;
                    oEditContractDetailNote.StatusDescription = ResErrors.NOTE_DETAIL_NOT_FOUND;
                    oEditContractDetailNoteData.Add(oEditContractDetailNote);

                    return oEditContractDetailNoteData;
                }
                Connection.CloseResults(DBResult);

                // The type is matched by its text name in SHNoteTypes, not by a numeric ID.
                sSQL = new SQLString("SELECT COUNT(*) FROM SHNoteTypes WHERE NoteType = [@NoteType]");
                sSQL.addString("@NoteType", NoteType);

                Connection.ExecuteSQLStringWithRs(sSQL, out DBResult);

                // A type name with no matching row returns INVALID_NOTE_TYPE, and nothing is
                // updated.
                if (DBResult.FieldValueInt(0) < 1)
                {
                    talviVexEditContractDetailNoteDetail oEditContractDetailNote = new talviVexEditContractDetailNoteDetail();

                    oEditContractDetailNote.Status = ResStrings.FAILURE;
                    oEditContractDetailNote.StatusDescription = ResErrors.INVALID_NOTE_TYPE;
                    oEditContractDetailNoteData.Add(oEditContractDetailNote);

                    return oEditContractDetailNoteData;
                }
                Connection.CloseResults(DBResult);

                Command cmd = new Command();

                cmd.SetProcedure("[DHD_EditContractDetailNoteDetail]");
                cmd.AddInt("@NoteDetailID", NoteDetailID);
                cmd.AddString("@Note", Note);
                cmd.AddString("@NoteType", NoteType);
                // The calling user is recorded as the updater of the note detail.
                cmd.AddString("@UpdatorID", userid);

                // Runs the update without reading rows back; the reply carries only a status.
                Connection.ExecuteCommand(cmd);

                talviVexEditContractDetailNoteDetail oEditContractDetailDataNote = new talviVexEditContractDetailNoteDetail();

                // On success only Status is set here; StatusDescription keeps whatever default the
                // item type gives it.
                oEditContractDetailDataNote.Status = ResStrings.SUCCESS;
                oEditContractDetailNoteData.Add(oEditContractDetailDataNote);
            }
            catch (Exception ex)
            {
                _oLog.Debug(ex.Message);
                // The caught exception's message becomes the StatusDescription of a new FAILURE
                // item.
                talviVexEditContractDetailNoteDetail oEditContractDetailNote = new talviVexEditContractDetailNoteDetail();
                oEditContractDetailNote.Status = ResStrings.FAILURE;
                oEditContractDetailNote.StatusDescription = ex.Message;
                oEditContractDetailNoteData.Add(oEditContractDetailNote);
            }
            finally
            {
                DBUtils.CloseConnection();
            }

            return oEditContractDetailNoteData;
        }

        /// <summary>
        /// Deletes one note detail after confirming that its ID exists in
        /// SCContractDetailNoteDetails. noteDetailID has no range check. A zero or negative value
        /// goes to the count query and is rejected only when no row carries that ID.
        /// </summary>
        public TALVIVEXDeleteContractDetailNoteDetail TALVIVEXDeleteContractDetailNoteDetail(string pgmid, string userid, string password, string dataBaseInstance, int noteDetailID, List<KeyValuePair<string, string>> additionalParameters)
        {
            string dataBaseInstanceToUse = string.IsNullOrWhiteSpace(dataBaseInstance) ?
                    ConfigurationManager.AppSettings["DefaultDataBaseInstance"] :
                    dataBaseInstance;

            // One item is created up front and shared by the not-found, success and catch paths.
            talviVexDeleteContractDetailNoteDetail oContractDetailNote = new talviVexDeleteContractDetailNoteDetail();
            TALVIVEXDeleteContractDetailNoteDetail oContractDetailNoteData = new TALVIVEXDeleteContractDetailNoteDetail();

            try
            {
                AuthInfo oAuth = new AuthInfo
                {
                    User = userid,
                    CompanyID = dataBaseInstanceToUse,
                    Password = password,
                    Version = "8.5.0"
                };

                DBUtils.ValidateRights(oAuth, MethodBase.GetCurrentMethod().Name, 1, true);


                SQLString sSQL = new SQLString("SELECT COUNT(*) FROM SCContractDetailNoteDetails WHERE NoteDetailID=[@NoteDetailID]");
                sSQL.addInt("@NoteDetailID", noteDetailID);

                Results DBResult;
                Connection.ExecuteSQLStringWithRs(sSQL, out DBResult);

                // A count below 1 returns NOTE_DETAIL_NOT_FOUND, and the delete procedure does not
                // run.
                if (DBResult.FieldValueInt(0) < 1)
                {
                    oContractDetailNote.Status = ResStrings.FAILURE;
                    oContractDetailNote.StatusDescription = ResErrors.NOTE_DETAIL_NOT_FOUND;
                    oContractDetailNoteData.Add(oContractDetailNote);

                    return oContractDetailNoteData;
                }
                Connection.CloseResults(DBResult);

                Command cmd = new Command();

                cmd.SetProcedure("DHD_DeleteContractDetailNoteDetail");
                cmd.AddInt("@NoteDetailID", noteDetailID);

                // Runs through the result-set overload, but only closes the returned set; success
                // is reported whenever no exception is raised.
                Connection.ExecuteCommandWithRs(cmd, out DBResult);

                oContractDetailNote.Status = ResStrings.SUCCESS;
                oContractDetailNote.StatusDescription = string.Empty;
                oContractDetailNoteData.Add(oContractDetailNote);

                Connection.CloseResults(DBResult);
            }
            catch (Exception ex)
            {
                _oLog.Debug(ex.Message);
                oContractDetailNote.Status = ResStrings.FAILURE;
                oContractDetailNote.StatusDescription = ex.Message;
                oContractDetailNoteData.Add(oContractDetailNote);
            }
            finally
            {
                DBUtils.CloseConnection();
            }

            return oContractDetailNoteData;
        }

        /// <summary>
        /// Records a file attached to a work order note detail and returns the new DBFileID. Only
        /// metadata is passed: file name, content type, size as a string, a DBFileContentID and a
        /// NetworkFilePath.
        /// </summary>
        public TALVIVEXAddNoteAttachment TALVIVEXAddNoteAttachment(string pgmid, string userid, string password, string dataBaseInstance, int DBFileTypeID, string FileName, string ContentType, string FileSize, int DBFileContentID, string NetworkFilePath, int NoteID, int NoteDetailID, List<KeyValuePair<string, string>> additionalParameters)
        {
            var dataBaseInstanceToUse = string.IsNullOrWhiteSpace(dataBaseInstance) ?
                    ConfigurationManager.AppSettings["DefaultDataBaseInstance"] :
                    dataBaseInstance;

            TALVIVEXAddNoteAttachment oAddNoteAttachmentData = new TALVIVEXAddNoteAttachment();

            try
            {
                AuthInfo oAuth = new AuthInfo
                {
                    User = userid,
                    CompanyID = dataBaseInstanceToUse,
                    Password = password,
                    Version = "8.5.0"
                };

                DBUtils.ValidateRights(oAuth, MethodBase.GetCurrentMethod().Name, 1, true);

                // Every string must be non-blank and every ID positive, except DBFileContentID,
                // where 0 is allowed. For example, DBFileContentID 0 passes while NoteID 0 fails.
                if (DBFileTypeID <= 0 || string.IsNullOrWhiteSpace(FileName) || string.IsNullOrWhiteSpace(ContentType) || string.IsNullOrWhiteSpace(FileSize)
                    || DBFileContentID < 0 || string.IsNullOrWhiteSpace(NetworkFilePath) || NoteID <= 0 ||NoteDetailID <= 0)
                {
                    talviVexAddNoteAttachment oAddNoteAttachment = new talviVexAddNoteAttachment();
                    oAddNoteAttachment.Status = ResStrings.FAILURE;
                    oAddNoteAttachment.StatusDescription = ResErrors.AT_LEAST_ONE_MISSING_PARAMETER;
                    oAddNoteAttachmentData.Add(oAddNoteAttachment);

                    return oAddNoteAttachmentData;
                }

                //Check DisplayWorkOrderNote exist in DB or NOT.
                SQLString sSQL = new SQLString("SELECT COUNT(*) FROM SCWorkOrderNotes WHERE NoteID=[@NoteID]");
                // The note is checked on its own first, so a missing note and a missing detail
                // report different errors.
                sSQL.addInt("@NoteID", NoteID);

                Results DBResult;
                Connection.ExecuteSQLStringWithRs(sSQL, out DBResult);

                // A count below 1 for the note returns WORK_ORDER_NOTE_NOT_FOUND.
                if (DBResult.FieldValueInt(0) < 1)
                {
                    talviVexAddNoteAttachment oAddNoteAttachment = new talviVexAddNoteAttachment();
                    oAddNoteAttachment.Status = ResStrings.FAILURE;
                    oAddNoteAttachment.StatusDescription = ResErrors.WORK_ORDER_NOTE_NOT_FOUND;
                    oAddNoteAttachmentData.Add(oAddNoteAttachment);

                    return oAddNoteAttachmentData;
                }
                Connection.CloseResults(DBResult);

                //Check DisplayWorkOrderNoteID exist in DB or NOT.
                sSQL = new SQLString("SELECT COUNT(*) FROM SCWorkOrderNoteDetails WHERE NoteDetailID=[@NoteDetailID] AND NoteID=[@NoteID]");
                // The detail must belong to the given note: both IDs are matched in one row, so a
                // valid detail ID under another note still fails.
                sSQL.addInt("@NoteDetailID", NoteDetailID);
                sSQL.addInt("@NoteID", NoteID);

                Connection.ExecuteSQLStringWithRs(sSQL, out DBResult);

                // A count below 1 returns WORK_ORDER_NOTE_DETAIL_NOT_FOUND, and no file record is
                // created.
                if (DBResult.FieldValueInt(0) < 1)
                {
                    talviVexAddNoteAttachment oAddNoteAttachment = new talviVexAddNoteAttachment();
                    oAddNoteAttachment.Status = ResStrings.FAILURE;
                    oAddNoteAttachment.StatusDescription = ResErrors.WORK_ORDER_NOTE_DETAIL_NOT_FOUND;
                    oAddNoteAttachmentData.Add(oAddNoteAttachment);

                    return oAddNoteAttachmentData;
                }
                Connection.CloseResults(DBResult);


                Command cmd = new Command();
                cmd.SetProcedure("[DHD_AddNoteAttachment]");
                // An output parameter seeded with 0; the value the procedure assigns is read back
                // after execution.
                cmd.AddInt("@DBFileID", 0, Command.ParameterDirection.Output);
                cmd.AddInt("@DBFileTypeID", DBFileTypeID);
                cmd.AddString("@Filename", FileName);
                cmd.AddString("@ContentType", ContentType);
                cmd.AddString("@FileSize", FileSize);
                cmd.AddInt("@DBFileContentID", DBFileContentID);
                cmd.AddString("@NetworkFilePath", NetworkFilePath);
                // The calling user is recorded as both creator and updater.
                cmd.AddString("@CreatorID", userid);
                cmd.AddString("@UpdatorID", userid);
                cmd.AddInt("@NoteID", NoteID);
                cmd.AddInt("@NoteDetailID", NoteDetailID);

                Connection.ExecuteCommand(cmd);

                talviVexAddNoteAttachment oAddNoteAttachment2 = new talviVexAddNoteAttachment();
                oAddNoteAttachment2.Status = ResStrings.SUCCESS;
                oAddNoteAttachment2.StatusDescription = String.Empty;

                // ParameterInt is read only after ExecuteCommand, when the procedure has filled
                // the output parameter.
                oAddNoteAttachment2.DBFileID = cmd.ParameterInt("@DBFileID");
                oAddNoteAttachmentData.Add(oAddNoteAttachment2);

                Connection.CloseResults(DBResult);
            }
            catch (Exception ex)
            {
                // A failure at any step, including inside the procedure, yields a FAILURE item
                // with no DBFileID set.
                _oLog.Debug(ex.Message);
                talviVexAddNoteAttachment oAddNoteAttachment = new talviVexAddNoteAttachment();
                oAddNoteAttachment.Status = ResStrings.FAILURE;
                oAddNoteAttachment.StatusDescription = ex.Message;
                oAddNoteAttachmentData.Add(oAddNoteAttachment);
            }
            finally
            {
                DBUtils.CloseConnection();
            }

            return oAddNoteAttachmentData;
        }


        /// <summary>
        /// Stores metadata for a file linked to the service call named by CallNumber, and returns
        /// the header, link and file IDs that the procedure produces. The call must exist in
        /// SCCalls.
        /// </summary>
        public TALVIVEXAddFile TALVIVEXAddFile(string pgmid, string userid, string password, string dataBaseInstance, int DBFileHeaderID, int DBFileTypeID, int DBFileLinkTypeID, string CallNumber, string FileName, string Description, string UploadComputer, string UploadPath, string ContentType, string FileSize, int DBFileContentID, string NetworkFilePath, List<KeyValuePair<string, string>> additionalParameters)
        {
            var dataBaseInstanceToUse = string.IsNullOrWhiteSpace(dataBaseInstance) ?
                    ConfigurationManager.AppSettings["DefaultDataBaseInstance"] :
                    dataBaseInstance;

            TALVIVEXAddFile oAddFileData = new TALVIVEXAddFile();

            try
            {
                AuthInfo oAuth = new AuthInfo
                {
                    User = userid,
                    CompanyID = dataBaseInstanceToUse,
                    Password = password,
                    Version = "8.5.0"
                };

                DBUtils.ValidateRights(oAuth, MethodBase.GetCurrentMethod().Name, 1, true);

                // Description, UploadComputer and UploadPath are not checked and may be null or
                // blank. DBFileContentID may be 0, while the other IDs must be positive.
                if (DBFileHeaderID <= 0 || DBFileTypeID <= 0 || DBFileLinkTypeID <= 0 || DBFileLinkTypeID <= 0 || string.IsNullOrWhiteSpace(CallNumber) || string.IsNullOrWhiteSpace(FileName) ||
                    string.IsNullOrWhiteSpace(ContentType) || string.IsNullOrWhiteSpace(FileSize) || DBFileContentID < 0 || string.IsNullOrWhiteSpace(NetworkFilePath))
                {
                    talviVexAddFile oAddFile = new talviVexAddFile();
                    oAddFile.Status = ResStrings.FAILURE;
                    oAddFile.StatusDescription = ResErrors.AT_LEAST_ONE_MISSING_PARAMETER;
                    oAddFileData.Add(oAddFile);

                    return oAddFileData;
                }

                //Check CallNumber exist in DB or NOT.
                SQLString sSQL = new SQLString("SELECT COUNT(*) FROM SCCalls WHERE CallNumber=[@CallNumber]");
                // The call is matched by its CallNumber text, not by a numeric ID.
                sSQL.addString("@CallNumber", CallNumber);

                Results DBResult;
                Connection.ExecuteSQLStringWithRs(sSQL, out DBResult);


                // A count below 1 returns CALL_NUMBER_NOT_FOUND, and no file record is created.
                if (DBResult.FieldValueInt(0) < 1)
                {
                    talviVexAddFile oAddFile = new talviVexAddFile();
                    oAddFile.Status = ResStrings.FAILURE;
                    oAddFile.StatusDescription = ResErrors.CALL_NUMBER_NOT_FOUND;
                    oAddFileData.Add(oAddFile);

                    return oAddFileData;
                }
                Connection.CloseResults(DBResult);


                Command cmd = new Command();
                cmd.SetProcedure("[DHD_AddFile]");
                // InputOutput: the caller's header ID goes in, and the returned DBFileHeaderID is
                // whatever value the procedure leaves in this parameter, not necessarily the one
                // sent.
                cmd.AddInt("@DBFileHeaderID", DBFileHeaderID, Command.ParameterDirection.InputOutput);
                // Link and file IDs are output only, seeded with 0 and filled by the procedure.
                cmd.AddInt("@DBFileLinkID", 0, Command.ParameterDirection.Output);
                cmd.AddInt("@DBFileID", 0, Command.ParameterDirection.Output);
                cmd.AddInt("@DBFileTypeID", DBFileTypeID);
                cmd.AddInt("@DBFileLinkTypeID", DBFileLinkTypeID);
                cmd.AddString("@CallNumber", CallNumber);
                cmd.AddString("@Filename", FileName);
                cmd.AddString("@Description", Description);
                cmd.AddString("@UploadComputer", UploadComputer);
                cmd.AddString("@UploadPath", UploadPath);
                cmd.AddString("@ContentType", ContentType);
                cmd.AddString("@FileSize", FileSize);
                cmd.AddInt("@DBFileContentID", DBFileContentID);
                cmd.AddString("@NetworkFilePath", NetworkFilePath);
                cmd.AddString("@CreatorID", userid);
                cmd.AddString("@UpdatorID", userid);

                Connection.ExecuteCommand(cmd);

                talviVexAddFile AddFileData = new talviVexAddFile();
                // All three IDs are read from the command's parameters after execution, in the
                // same order they were declared.
                AddFileData.DBFileHeaderID = cmd.ParameterInt("@DBFileHeaderID");
                AddFileData.DBFileLinkID = cmd.ParameterInt("@DBFileLinkID");
                AddFileData.DBFileID = cmd.ParameterInt("@DBFileID");
                AddFileData.Status = ResStrings.SUCCESS;
                AddFileData.StatusDescription = String.Empty;
                oAddFileData.Add(AddFileData);

            }
            catch (Exception ex)
            {
                _oLog.Debug(ex.Message);
                talviVexAddFile oAddFile = new talviVexAddFile();
                oAddFile.Status = ResStrings.FAILURE;
                oAddFile.StatusDescription = ex.Message;
                oAddFileData.Add(oAddFile);
            }
            finally
            {
                DBUtils.CloseConnection();
            }

            return oAddFileData;
        }

        /// <summary>
        /// Adds a note to a contract detail. contractDetailID must be positive, and note and
        /// noteType must be non-blank. The contract detail must exist in SCContractDetails and the
        /// type name in SHNoteTypes before DHD_AddContractDetailNoteDetail runs.
        /// </summary>
        public TALVIVEXAddContractDetailNoteDetail TALVIVEXAddContractDetailNoteDetail(string pgmid, string userid, string password, string dataBaseInstance, int contractDetailID, string note, string noteType, List<KeyValuePair<string, string>> additionalParameters)
        {
            string dataBaseInstanceToUse = string.IsNullOrWhiteSpace(dataBaseInstance) ?
                    ConfigurationManager.AppSettings["DefaultDataBaseInstance"] :
                    dataBaseInstance;

            TALVIVEXAddContractDetailNoteDetail oAddContractDetailNoteData = new TALVIVEXAddContractDetailNoteDetail();

            try
            {
                var oAuth = new AuthInfo
                {
                    User = userid,
                    CompanyID = dataBaseInstanceToUse,
                    Password = password,
                    Version = "8.5.0"
                };

                DBUtils.ValidateRights(oAuth, MethodBase.GetCurrentMethod().Name, 1, true);

                // The three argument checks share one outcome and report
                // AT_LEAST_ONE_MISSING_PARAMETER, whichever of them fails.
                if (contractDetailID <= 0 || string.IsNullOrWhiteSpace(note) || string.IsNullOrWhiteSpace(noteType))
                {
                    talviVexAddContractDetailNoteDetail oAddContractDetailNote = new talviVexAddContractDetailNoteDetail();

                    oAddContractDetailNote.Status = ResStrings.FAILURE;
                    oAddContractDetailNote.StatusDescription = ResErrors.AT_LEAST_ONE_MISSING_PARAMETER;
                    oAddContractDetailNoteData.Add(oAddContractDetailNote);

                    return oAddContractDetailNoteData;
                }

                //Check ContractDetailID exist in DB or NOT.
                SQLString sSQL = new SQLString("SELECT COUNT(*) FROM SCContractDetails WHERE ContractDetailID=[@ContractDetailID]");
                sSQL.addInt("@ContractDetailID", contractDetailID);

                Results DBResult;
                Connection.ExecuteSQLStringWithRs(sSQL, out DBResult);

                //If no data found - return corresponding error.
                if (DBResult.FieldValueInt(0) < 1)
                {
                    talviVexAddContractDetailNoteDetail oAddContractDetailNote = new talviVexAddContractDetailNoteDetail();

                    oAddContractDetailNote.Status = ResStrings.FAILURE;
                    oAddContractDetailNote.StatusDescription = ResErrors.SPECIFIED_CONTRACT_DETAIL_NOT_FOUND;
                    oAddContractDetailNoteData.Add(oAddContractDetailNote);

                    return oAddContractDetailNoteData;
                }
                Connection.CloseResults(DBResult);

                //Check given NoteType exist in DB or NOT.
                sSQL = new SQLString("SELECT COUNT(*) FROM SHNoteTypes WHERE NoteType = [@NoteType]");
                // Like the edit operation, this matches the note type by its text name.
                sSQL.addString("@NoteType", noteType);

                Connection.ExecuteSQLStringWithRs(sSQL, out DBResult);

                //If no data found - return corresponding error.
                if (DBResult.FieldValueInt(0) < 1)
                {
                    talviVexAddContractDetailNoteDetail oAddContractDetailNote = new talviVexAddContractDetailNoteDetail();

                    oAddContractDetailNote.Status = ResStrings.FAILURE;
                    oAddContractDetailNote.StatusDescription = ResErrors.INVALID_NOTE_TYPE;
                    oAddContractDetailNoteData.Add(oAddContractDetailNote);

                    return oAddContractDetailNoteData;
                }
                Connection.CloseResults(DBResult);

                Command cmd = new Command();

                cmd.SetProcedure("[DHD_AddContractDetailNoteDetail]");
                cmd.AddInt("@ContractDetailID", contractDetailID);
                cmd.AddString("@Note", note);
                cmd.AddString("@NoteType", noteType);
                // The calling user is recorded as both creator and updater of the new note.
                cmd.AddString("@CreatorID", userid);
                cmd.AddString("@UpdatorID", userid);

                // No new note ID is read back; the reply carries only a status.
                Connection.ExecuteCommand(cmd);

                talviVexAddContractDetailNoteDetail oAddContractDetailDataNote = new talviVexAddContractDetailNoteDetail();

                oAddContractDetailDataNote.Status = ResStrings.SUCCESS;
                oAddContractDetailDataNote.StatusDescription = string.Empty;
                oAddContractDetailNoteData.Add(oAddContractDetailDataNote);

                Connection.CloseResults(DBResult);
            }
            catch (Exception ex)
            {
                _oLog.Debug(ex.Message);
                // The caught exception's message becomes the StatusDescription of a new FAILURE
                // item.
                talviVexAddContractDetailNoteDetail oAddContractDetailNote = new talviVexAddContractDetailNoteDetail();
                oAddContractDetailNote.Status = ResStrings.FAILURE;
                oAddContractDetailNote.StatusDescription = ex.Message;
                oAddContractDetailNoteData.Add(oAddContractDetailNote);
            }
            finally
            {
                // Closes the connection on every exit, including the validation and not-found
                // returns above.
                DBUtils.CloseConnection();
            }

            return oAddContractDetailNoteData;
        }
    }
}
